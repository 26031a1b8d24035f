using UnityEngine;

public class Shuriken : RangedNinja {

    public override void Start() {
        base.Start();
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
    }

    public override void PlayWalkAnimation() {
        ac_controller.Play_ShurikenWalk(true);
    }

    public override void PlayAttackAnimation() {
        ac_controller.Play_Throw(false);
    }

    /// <summary>
    /// Only called when carrying a Shuriken, gets called AFTER animation plays
    /// </summary>
    public override void Throw() {
        SFXController.Instance.Play_Slash02();
        base.Throw();
    }
}
