using UnityEngine;

public class TutorialEnemyTypes : Tutorial {

	// Use this for initialization
	public override void Awake ()
	{
		base.Awake ();
	}

}
