/*
 * Plays the explosion effect once, when the object carrying this component wakes.
 */
using UnityEngine;

public class ExplosionSFX : MonoBehaviour {
	
	void Awake()
	{
		SFXController.Instance.Play_Explosion();
	}
}
