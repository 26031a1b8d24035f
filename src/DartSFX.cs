/*
 * Looping blow-dart sound for a projectile. The base class adds the source in PlaySFX and lowers
 * the sound's volume over the weapon's lifetime.
 */
using UnityEngine;

public class DartSFX : ProjectileSFX {

	internal override void Awake()
	{
		base.Awake();
	}
	
	internal override void Start ()
	{
		base.Start ();

	}
	
	internal override void Update ()
	{
		base.Update ();
	}
	
	internal override void PlaySFX()
	{
		base.PlaySFX();
		source.clip = AudioLibrary.Instance.blowDart;
	}
}
