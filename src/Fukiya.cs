/*
 * A ranged ninja with a 0.3 delay, blow-dart walk and attack clips, and a throw that faces
 * throwTarget and plays the blow dart sound before the base throw.
 */
using UnityEngine;

public class Fukiya : RangedNinja {

	// Use this for initialization
    public override void Start()
    {
        delay = 0.3f;
        base.Start();
    }

    // Update is called once per frame
    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override void PlayWalkAnimation()
    {
        ac_controller.Play_BlowDartWalk(true);
    }

    public override void PlayAttackAnimation()
    {
        ac_controller.Play_Blow(false);
    }

    public override void Throw()
    {
        LookAt(throwTarget);
        SFXController.Instance.Play_BlowDart();
        base.Throw();
    }
}
