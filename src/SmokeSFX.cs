/*
 * Plays the smoke effect once, when the object carrying this component wakes.
 */
using UnityEngine;

public class SmokeSFX : MonoBehaviour {

	void Awake()
	{
		SFXController.Instance.Play_Smoke();
	}
	
}
