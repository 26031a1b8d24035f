/*
 * Base for the music players. A subclass sets fade or grow and then calls Fade or Grow once per
 * frame, and each call moves the volume by the frame time until a limit clears the flag. The
 * ceiling is the saved background volume scaled by GLOBAL_VOLUME_OVERRIDE.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	public const float GLOBAL_VOLUME_OVERRIDE = .4f;

	internal bool fade;
	internal bool grow;

	protected float maxVolume;

	public virtual void Start()
	{
		maxVolume = KeyLibrary.Instance.LoadBackgroundVolume();
	}

	public void Fade(AudioSource source)
	{
		// Volume changes by one unit per second, so a fade from 0.4 takes about 0.4 seconds.
		source.volume -= Time.deltaTime;
		
		if(source.volume <= 0)
		{
			if(source.isPlaying)
				source.Pause();
			
			fade = false;
		}
		
	}
	
	public void Grow(AudioSource source)
	{
		source.volume += Time.deltaTime;
		
		if(!source.isPlaying)
			source.Play();
		
		// With a saved volume of 1 the ceiling is 0.4, which may be passed by up to one frame's
		// step.
		if(source.volume >= ApplyGlobalOverride(maxVolume))
		{
			grow = false;
		}
	}

	protected float ApplyGlobalOverride(float baseVolume)
	{
		return baseVolume * GLOBAL_VOLUME_OVERRIDE;
	}

	public virtual void AdjustVolume(float volume)
	{
		maxVolume = volume;
	}
}
