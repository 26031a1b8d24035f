/*
 * Tutorial step with ID 9 that activates the powers object and calls Hide on it each time it is
 * enabled.
 */
using UnityEngine;

public class TutorialPowerToggle : Tutorial {

	public GameObject powers;
	
	// Use this for initialization
	public override void Awake () {
		
		base.Awake ();
		
		tutorialID = 9;
	}
	
	private void OnEnable ()
	{
		powers.SetActive (true);
		powers.GetComponent<ShowHidePowers> ().Hide ();
	}
	
}
