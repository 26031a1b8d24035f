/*
 * Timed bomb: once given a nonzero fuse time it counts seconds and pulses its sprite between white
 * and red. When the fuse runs out, or when it touches an enemy ninja not already flagged as hit,
 * it spawns an explosion effect and destroys itself.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	public float time;
	private float progress = 0f;
	
	public GameObject explosionPrefab;
	
	private tk2dSprite sprite;
	
	private enum ExplodeState {Fade, Return}
	private ExplodeState state;
	
	private float red = 1f;
	private float green = 1f;
	private float blue = 1f;
	
	public int dmg = 1;
	
	void Start () {
		sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// A fuse time of zero keeps the bomb inert, with no countdown and no colour pulse.
		if(time != 0){
			progress += Time.deltaTime;
			
			if(progress > time){
				Explode();
			}
			
			switch(state){
				case ExplodeState.Fade:
					// Green and blue move one unit per second, so each swing from white to red,
					// and each swing back, takes about a second.
					green -= Time.deltaTime;
					blue -= Time.deltaTime;
					
					if(green < 0 || blue < 0){
						state = state + 1;
					}
				break;
				
				case ExplodeState.Return:
					green += Time.deltaTime;
					blue += Time.deltaTime;
					
					if(green > 1 || blue > 1){
						state = state - 1;
					}
				break;
			}
			
			sprite.color = new Color(red,green,blue,1f);		
		}
	}
	
	void OnCollisionEnter(Collision c){
		Ninja ninja = c.gameObject.GetComponent<Ninja>();
		if(ninja != null && ninja.b_isEnemy && !ninja.b_HitTookHit){
			ninja.StraightDamage(dmg);
			Explode();
			Destroy(gameObject);
		}
	}
	
	public void Explode(){
		GameObject fx = Instantiate(explosionPrefab, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), Quaternion.Euler(new Vector3(0,0,Random.Range(0,360)))) as GameObject;
		
		fx.transform.parent = this.transform.parent;
		
		Destroy(gameObject);
	}
}
