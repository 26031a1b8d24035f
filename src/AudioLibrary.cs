/*
 * Holds every sound effect and music clip as fields assigned in the inspector, reached through one
 * instance that survives scene loads. SFXController, GameAudio and the projectile sounds read
 * clips from it by field name. A copy made after the instance is set destroys its own game object
 * in Awake, so the clips of the first one to wake are the ones used.
 */
using UnityEngine;

public class AudioLibrary : MonoBehaviour {
	// Singleton
	static AudioLibrary instance;
	
	public static AudioLibrary Instance
	{
		get
		{
			return AudioLibrary.instance;
		}
	}

	void Awake()
	{
		if (instance == null) 
		{
				instance = this;
		} 
		else 
		{
			Destroy (gameObject);
		}
		
		DontDestroyOnLoad(gameObject);
	}

	// INVENTORY OF AUDIOCLIPS
	public AudioClip blowDart;
	public AudioClip buildingDestroy01;
	public AudioClip buildingDestroy02;
	public AudioClip buildingDestroy03;
	public AudioClip buildingHit01;
	public AudioClip buildingHit02;
	public AudioClip buildingHit03;
	public AudioClip explosion;
	public AudioClip slashHit01;
	public AudioClip projectileHit01;
	public AudioClip projectileHit02;
	
	/// <summary>
	/// Menu clips are played by SFXController with the shared selection multiplier.
	/// </summary>
	public AudioClip menuSelection01;
	public AudioClip menuSelection02;
	public AudioClip menuSelection03;
	public AudioClip purchase01;
	
	public AudioClip smoke01;
	
	public AudioClip slash01;
	public AudioClip slash02;
	public AudioClip slash03;
	public AudioClip slash04;
	
	public AudioClip leaves01;
	public AudioClip leaves02;
	public AudioClip leaves03;
	public AudioClip leaves04;	
	public AudioClip leaves05;
	
	/// <summary>
	/// slowInto starts the in-game music, and GameAudio.NextSong then steps through slow01 to
	/// fast03.
	/// </summary>
	public AudioClip slowInto;
	
	public AudioClip slow01;
	public AudioClip slow02;
	
	public AudioClip fast01;
	public AudioClip fast02;
	public AudioClip fast03;
	
	/// <summary>
	/// gameComplete loops after a game ends, while victory or defeat plays once first, chosen by
	/// whether a new high score was set.
	/// </summary>
	public AudioClip gameComplete;
	public AudioClip victory;
	public AudioClip defeat;
}
