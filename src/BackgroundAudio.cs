/*
 * Plays looping menu music, fading it out when scene index 2 or 3 is loaded and bringing it back
 * for 0, 1 or 4. Update compares Application.loadedLevel with the value stored on the previous
 * frame, so a change is seen once, on the first frame after the load. The inherited Fade or Grow
 * then runs every frame until it clears its flag.
 */
using UnityEngine;

public class BackgroundAudio : AudioController {
	
	internal AudioSource backgroundSource;
	public AudioClip backgroundMusic;
	
	/// <summary>
	/// 100 matches none of the indices 0 to 4 handled in Update, so the first frame always counts
	/// as a scene change.
	/// </summary>
	int lastLoadedLevel = 100;
	
	public override void Start () {
		base.Start();
		
		backgroundSource = gameObject.AddComponent<AudioSource>();
		backgroundSource.loop = true;
		backgroundSource.clip = backgroundMusic;
		backgroundSource.Play();
		backgroundSource.volume = ApplyGlobalOverride(maxVolume);
		
	}
	
	public void Update()
	{
		if(lastLoadedLevel != Application.loadedLevel)
		{
			switch(Application.loadedLevel)
			{
			case 0:
			case 1:
			case 4:
					grow = true;
				break;
			case 2:
			case 3:
				fade = true;
				break;
			}
		}
		
		if(grow)
		{
			Grow(backgroundSource);	
		}
		if(fade)
		{
			Fade(backgroundSource);
		}
		
		lastLoadedLevel = Application.loadedLevel;
	}

	public override void AdjustVolume (float volume)
	{
		base.AdjustVolume (volume);
		// The new level is applied at once, even in the middle of a fade.
		backgroundSource.volume = ApplyGlobalOverride(volume);
	}
}
