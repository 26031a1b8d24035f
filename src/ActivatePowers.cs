/*
 * Special effect that takes the parent's TutorialPowerManager as sem and leaves everything else to
 * the base.
 */
using UnityEngine;

public class ActivatePowers : SpecialEffect {

	public override void Start ()
	{
		sem = transform.parent.GetComponent<TutorialPowerManager> ();
	}

	public override void Update ()
	{
		base.Update ();
	}

	internal override void TriggerSpecialEffect ()
	{

		base.TriggerSpecialEffect ();

	}

}
