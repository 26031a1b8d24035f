/*
 * Gives a projectile a looping sound whose volume shrinks with the weapon's remaining lifetime.
 * Start only plays a source that already exists, so PlaySFX must run before Start for any sound to
 * play.
 */
using UnityEngine;

public class ProjectileSFX : MonoBehaviour {

	protected AudioSource source;
	protected SpecialWeapon weapon;
	
	protected float lifeTime;
	protected float baseVolume;
	
	internal virtual void Awake()
	{
		weapon = GetComponent<SpecialWeapon>();	
		lifeTime = weapon.f_lifetime;
	}
	
	internal virtual void Start () {
		if(source != null)
		{
			source.Play();
			baseVolume = source.volume;
		}
	}
	
	internal virtual void Update () {
		if(source != null)
		{
			// Remaining lifetime divided by starting lifetime: with 2 of 4 seconds left, the
			// volume is half its base.
			float rate = weapon.f_lifetime/lifeTime;
			source.volume = baseVolume * rate;
		}
	}
	
	internal virtual void PlaySFX()
	{
		source = gameObject.AddComponent<AudioSource>();
		source.volume = SFXController.Instance.volume/2;
		source.loop = true;	
	}
}
