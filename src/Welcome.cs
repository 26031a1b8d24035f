/*
 * Tutorial step that hides the powers object when it starts.
 */
using UnityEngine;

public class Welcome : Tutorial {
	
	public GameObject powers;
	
	public override void Awake ()
	{
		base.Awake ();
	}
	
	private void Start ()
	{
		powers.SetActive (false);
	}
}
