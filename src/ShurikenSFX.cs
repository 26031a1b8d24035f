/*
 * The same looping projectile sound as the dart, using the fast02 clip from AudioLibrary.
 */
using UnityEngine;

public class ShurikenSFX : ProjectileSFX {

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
		source.clip = AudioLibrary.Instance.fast02;
	}
}
