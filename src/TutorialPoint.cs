using UnityEngine;

public class TutorialPoint : Tutorial {

	// Use this for initialization
	public override void Awake () {
		
		base.Awake ();

		tutorialID = 1;
		
	}
}
