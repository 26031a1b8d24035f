/*
 * A NinjaFinder whose Initialize gives each arrow this object and a random lane, then moves the
 * arrow under this object's parent.
 */
using UnityEngine;

public class TutorialArrow : NinjaFinder
{
	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
	}

	public override void Initialize (GameObject arrowGameObject)
	{
		// The upper bound is excluded for ints, so the lane is 1, 2 or 3.
		int lane = Random.Range(1, 4);
		arrowGameObject.GetComponent<Arrow>().InIt(gameObject, lane.ToString());
		arrowGameObject.transform.parent = transform.parent;
	}
}
