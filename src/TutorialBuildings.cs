using UnityEngine;

public class TutorialBuildings : Tutorial {

	// Use this for initialization
	public override void Awake () {
		
		base.Awake ();
		
	}
	

}
