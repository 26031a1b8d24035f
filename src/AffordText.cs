/*
 * Shows a notice made of red text and a white sprite on the first child. The notice stays fully
 * visible for 2.5 seconds, then fades and hides itself. Start must run before InIt, because it
 * finds the child and hides it. InIt restarts the cycle from full alpha.
 */
using UnityEngine;

public class AffordText : MonoBehaviour {

	
    float time = 2.5f;
	float progress;

	float alpha = 1;
	GameObject child;
	tk2dSprite sprite;
	tk2dTextMesh mesh;
	
	public void Start () {

		child = transform.GetChild(0).gameObject;
		mesh = child.GetComponent<tk2dTextMesh>();
		sprite = child.GetComponentInChildren<tk2dSprite>();
		
		child.SetActive(false);
	}
	
	public void InIt() {
		
		
		progress = 0;
		alpha = 1;
		
		sprite.color = Color.white * alpha;
		mesh.color = Color.red * alpha;
		mesh.Commit();

		
		child.SetActive(true);
	}
	
	void Update () {

		if(child.activeSelf) {
			
			progress += Time.deltaTime;
			
			if(progress > time) {

				// Alpha starts at 1 and falls by the frame time, so the fade after the hold lasts
				// about one second.
				alpha -= Time.deltaTime;
				mesh.color = Color.red * alpha;
				mesh.Commit();
				
				sprite.color = Color.white * alpha;
				
				
				if(alpha <= 0) {
					child.SetActive(false);
				}
			}
		}
		
	}
}
