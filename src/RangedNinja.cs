/*
 * A ninja that stops when it enters an enemy ninja's trigger, plays its attack through the base
 * hit sequence, and then releases its SpecialWeapon children. thrown marks the trigger as used,
 * Throw runs once progress passes delay (0.1 seconds), and completed stops any further calls.
 */
using UnityEngine;

public class RangedNinja : Ninja {

    internal bool thrown = false;
    internal bool completed = false;

    internal float progress = 0f;
    internal float delay = 0.1f;

    internal GameObject throwTarget;

    public override void Start() {
        base.Start();
    }

    public override void FixedUpdate() {
        if (thrown && !completed) {
            progress += Time.deltaTime;
            if (progress > delay) {
                Throw();
            }
        }
        base.FixedUpdate();
    }

    public void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.GetComponent<Ninja>() &&
            collider.gameObject.GetComponent<Ninja>().b_isEnemy &&
            !thrown) {
            thrown = true;
            b_HitTookHit = true;

            throwTarget = collider.gameObject;
        }
    }

    public virtual void Throw() {
        for (int i = 0; i < transform.childCount; i++) {
            GameObject child = transform.GetChild(i).gameObject;
            SpecialWeapon w = child.GetComponent<SpecialWeapon>();
            if (w != null) {
                w.gameObject.SetActive(true);
                w.transform.parent = ninjaLayer.transform;
                // Reparenting removes the child from this transform and shifts the next child into
                // index i, so i is stepped back to check that child.
                i--;
            }
        }
        completed = true;
    }
}
