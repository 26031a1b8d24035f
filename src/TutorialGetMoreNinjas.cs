using UnityEngine;

public class TutorialGetMoreNinjas : Tutorial {

	// Use this for initialization
	public override void Awake ()
	{
		base.Awake ();
	}

}
