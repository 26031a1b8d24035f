using UnityEngine;

public class TutorialEnemyArrows : Tutorial {

	// Use this for initialization
	public override void Awake () {
		
		base.Awake ();
	}
	
}
