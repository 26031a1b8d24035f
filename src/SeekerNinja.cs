/*
 * After the base movement step, and while not in a hit sequence, steers toward the first enemy
 * ninja found within f_seekRange, turning a quarter of the way each step. Once g_tauntedBy is set,
 * no new target is searched for; a destroyed target tests as false, so the search resumes.
 */
using UnityEngine;

public class SeekerNinja : Ninja {
    
    public float f_seekRange;
    public GameObject g_tauntedBy;

    public override void FixedUpdate() {
        base.FixedUpdate();
        if (!b_HitTookHit) {
            if (g_tauntedBy) {
                Vector2 dirToTaunted = new Vector2(g_tauntedBy.transform.position.x - transform.position.x, g_tauntedBy.transform.position.y - transform.position.y);
                dirToTaunted.Normalize();

                LerpToDirection(dirToTaunted);
            }
            else {
                Collider[] objectsAround = Physics.OverlapSphere(transform.position, f_seekRange);

                for (int i = 0; i < objectsAround.Length; i++) {
                    Ninja n = objectsAround[i].GetComponent<Ninja>();
                    if (n != null && CanBeTaunted(n)) {
                        Taunt(n.gameObject);
                        break;
                    }
                }
            }
        }
    }

    internal bool CanBeTaunted(Ninja ninja) {
        return ninja.b_isEnemy && g_tauntedBy == null;
    }

    internal void Taunt(GameObject target) {
            g_tauntedBy = target;
    }
}
