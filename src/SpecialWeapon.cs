/*
 * Moves a projectile along its local up axis at f_speed. When it touches an enemy Ninja that has
 * not already taken a hit, it plays one of two hit sounds, deals dmg and destroys itself.
 */
using UnityEngine;

public class SpecialWeapon : MonoBehaviour {

    public int dmg = 1;
    public float f_speed = 2.0f;
    public float f_lifetime = 5.0f;
    private tk2dSprite tk2d_sprite;
    private Color clr_sprite;

	void Start () 
    {
        tk2d_sprite = GetComponent<tk2dSprite>();
	}
	
	void Update () 
    {
        transform.Translate(Vector3.up * f_speed * Time.deltaTime);
        // Once f_lifetime has run out, the sprite fades by one alpha unit per second and the
        // object is destroyed at zero alpha; without a tk2dSprite it is destroyed at once.
        if(f_lifetime < 0)
        {
            if (tk2d_sprite != null)
            {
                clr_sprite = tk2d_sprite.color;
                clr_sprite.a -= Time.deltaTime;
                tk2d_sprite.color = clr_sprite;
                if (clr_sprite.a <= 0)
                {
                    Destroy(this.gameObject);
                }
            }
            else 
            {
                Destroy(this.gameObject);
            }
        } else {
            f_lifetime -= Time.deltaTime;
        }
	}

    private void OnCollisionEnter(Collision c) 
    {
        Ninja ninjaObj = c.gameObject.GetComponent<Ninja>();
        if(ninjaObj != null) 
        {
            // Non-enemies and ninjas already marked as hit are ignored, and the projectile keeps
            // flying.
            if (ninjaObj.b_isEnemy && !ninjaObj.b_HitTookHit)
            {
                Play_Hit();
                ninjaObj.StraightDamage(dmg);
                Destroy(this.gameObject);
            }
        }
    }

    private void Play_Hit() {
        // Random.Range on ints excludes 2, so rand is 0 or 1 and picks one of the two hit sounds.
        int rand = Random.Range(0,2);
        switch(rand) 
        {
            case 0:
                SFXController.Instance.Play_ProjectileHit01();
            break;
            case 1:
                SFXController.Instance.Play_ProjectileHit02();
            break;
        }
    }
}
