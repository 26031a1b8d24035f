using UnityEngine;

public class TutorialPowers : Tutorial {
	
	// Use this for initialization
	public override void Awake () {
		
		base.Awake ();
		
		tutorialID = 10;
	}
	
}
