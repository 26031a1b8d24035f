/*
 * A ninja whose hits spread: each TakeHit, after the base hit handling, applies dmg through
 * StraightDamage to every enemy ninja within f_splashRadius of g_target, except g_target itself.
 */
using UnityEngine;

public class Tessen : Ninja {

    public float f_splashRadius = 5f;
    public int dmg = 1;

    public override void Start() {
        base.Start();
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
    }

    public override void TakeHit() {
        base.TakeHit();
        Collider[] objectsAround = Physics.OverlapSphere(g_target.transform.position, f_splashRadius);

        for (int i = 0; i < objectsAround.Length; i++) {
            if (objectsAround[i] != null) {
                if (objectsAround[i].gameObject != g_target) {
                    Ninja n = objectsAround[i].gameObject.GetComponent<Ninja>();
                    if (n != null && n.b_isEnemy) {
                        n.StraightDamage(dmg);
                    }
                }
            }
        }
    }
}
