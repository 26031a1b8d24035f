/*
 * Plays one-shot sound effects from a pool of AudioSource components already attached to its game
 * object. Each Play_ method passes a clip from AudioLibrary and a category multiplier to PlayClip.
 * Start fills the pool and loads the saved SFX volume, so a call made before Start finds no source
 * and plays nothing. When every source is busy the sound is dropped, not queued.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages all the SFX for the game
/// </summary>
public class SFXController : MonoBehaviour {

	/// <summary>
	/// Read from the root of this hierarchy in Awake, so the AudioLibrary component must sit on the
	/// root object.
	/// </summary>
	AudioLibrary library;
	
	List<AudioSource> SFXSources = new List<AudioSource>();
	
	/// <summary>
	/// Saved SFX level before any multiplier is applied; ProjectileSFX also reads it.
	/// </summary>
	internal float volume;
	
	// Singleton
	static SFXController instance;
	public static SFXController Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake()
	{
		if(instance == null)
			instance = this;
		else
		{
			// A second controller is destroyed only when its parent is not the AudioLibrary
			// object. One parented there stays alive, though Instance still returns the first.
			if(AudioLibrary.Instance.transform != 
				 this.transform.parent.transform)
				Destroy(this.gameObject);
		}
		
		library = transform.root.GetComponent<AudioLibrary>();
	}
		
	public void Start()
	{
		//Create the list of all my audio sources
		AudioSource[] sources = this.GetComponents<AudioSource>();
		for(int i = 0; i < sources.Length; i++)
		{
			SFXSources.Add(sources[i]);	
		}
		
		volume = KeyLibrary.Instance.LoadSFXVolume();
		
		// These starting volumes are replaced by PlayClip each time a source plays.
		foreach(AudioSource source in SFXSources)
		{
			source.volume = volume;
		}
	}
	
	/// <summary>
	/// Sets every source, including ones already playing, to the bare volume, so their category
	/// multipliers are lost until PlayClip plays them again.
	/// </summary>
	public void AdjustVolume(float volume)
	{
		this.volume = volume;
		foreach(AudioSource source in SFXSources)
		{
			source.volume = volume;
		}
	}
	
	/// <summary>
	/// Equal to AudioController's factor, so effects and music are scaled the same way.
	/// </summary>
	const float GLOBAL_VOLUME_OVERRIDE = .4f;
	
	/// <summary>
	/// Category multipliers applied on top of volume; sounds without one use 1.
	/// </summary>
	float blowDartVolumeOverride = 1.25f;
	float buildingDestroyVolumeOverride = .75f;
	float buildingHitVolumeOverride = 1.5f;
	float slashHitVolumeOverride = 0.25f;
	float projectileVolumeOverride = 0.5f;
	float slashVolumeOverride = 1.15f;
	float selectionVolumeOverride = 1.25f;
	float leavesVolumeOverride = .6f;
	
	/// <summary>
	/// Returns the first idle source in list order, or null when all are playing.
	/// </summary>
	AudioSource FindAvailableAudioSource()
	{
		AudioSource available = null;
		
		for(int i = 0; i < SFXSources.Count; i++)
		{
			if(!SFXSources[i].isPlaying)
			{
				available = SFXSources[i];
				break;
			}
		}
		return available;
	}
	
	void PlayClip(AudioClip clip, float volumeOverride = 1)
	{
		AudioSource source = FindAvailableAudioSource();
		if(source != null)
		{
			source.clip = clip;
			source.loop = false;
			// Example: volume 0.8 with the building-hit multiplier 1.5 gives 0.8 × 1.5 × 0.4 =
			// 0.48.
			source.volume = volume * volumeOverride * GLOBAL_VOLUME_OVERRIDE;
			source.Play();
		}
			
	}
	
	
	/// <summary>
	/// Blow dart, explosion, smoke, purchase, victory and defeat all use the default multiplier of
	/// 1.
	/// </summary>
	public void Play_BlowDart()
	{
		PlayClip(library.blowDart);
	}
	
	public void Play_BuildingDestroy01()
	{
		
		PlayClip(library.buildingDestroy01,buildingDestroyVolumeOverride);
	}
	
	public void Play_BuildingDestroy02()
	{
		
		PlayClip(library.buildingDestroy02,buildingDestroyVolumeOverride);
	}
	
	public void Play_BuildingDestroy03()
	{
		
		PlayClip(library.buildingDestroy03,buildingDestroyVolumeOverride);
	}
	
	public void Play_BuildingHit01()
	{
		PlayClip(library.buildingHit01,buildingHitVolumeOverride);
	}
	
	public void Play_BuildingHit02()
	{
		
		PlayClip(library.buildingHit02,buildingHitVolumeOverride);
	}
	
	public void Play_BuildingHit03()
	{
		
		PlayClip(library.buildingHit03,buildingHitVolumeOverride);
	}
	
	
	public void Play_Explosion()
	{
		PlayClip(library.explosion);
	}

	public void Play_SlashHit()
	{
		
		PlayClip(library.slashHit01,slashHitVolumeOverride);
	}
	
	public void Play_ProjectileHit01()
	{
		
		PlayClip(library.projectileHit01,projectileVolumeOverride);
	}
	
	public void Play_ProjectileHit02()
	{
		
		PlayClip(library.projectileHit02,projectileVolumeOverride);
	}
	
	public void Play_Smoke()
	{
		PlayClip(library.smoke01);
	}
	
	public void Play_Slash01()
	{
		
		PlayClip(library.slash01,slashVolumeOverride);
	}
	
	public void Play_Slash02()
	{
		
		PlayClip(library.slash02,slashVolumeOverride);
	}
	
	public void Play_Slash03()
	{
		
		PlayClip(library.slash03,slashVolumeOverride);
	}
	
	public void Play_Slash04()
	{
		
		PlayClip(library.slash04,slashVolumeOverride);
	}

	public void Play_MenuSelection01()
	{
		
		PlayClip(library.menuSelection01,selectionVolumeOverride);
	}
	
	public void Play_MenuSelection02()
	{
		
		PlayClip(library.menuSelection02,selectionVolumeOverride);
	}
	
	public void Play_MenuSelection03()
	{
		
		PlayClip(library.menuSelection03,selectionVolumeOverride);
	}
	
	public void Play_Purchase()
	{
		PlayClip(library.purchase01);
	}
	
	/// <summary>
	/// The five leaf clips share one multiplier, and the caller chooses which one plays.
	/// </summary>
	public void Play_LoadCover_Leaves01()
	{
		PlayClip(library.leaves01,leavesVolumeOverride);
	}
	
	public void Play_LoadCover_Leaves02()
	{
		
		PlayClip(library.leaves02,leavesVolumeOverride);
	}
	
	public void Play_LoadCover_Leaves03()
	{
		
		PlayClip(library.leaves03,leavesVolumeOverride);
	}
	
	public void Play_LoadCover_Leaves04()
	{
		PlayClip(library.leaves04,leavesVolumeOverride);
	}
	
	public void Play_LoadCover_Leaves05()
	{
		
		PlayClip(library.leaves05,leavesVolumeOverride);
	}
	
	/// <summary>
	/// GameAudio calls this on a new high score. It draws from the same pool, so it is dropped when
	/// every source is busy.
	/// </summary>
	public void Play_Vicotry()
	{
		PlayClip(library.victory);	
	}
	
	public void Play_Defeat()
	{
		PlayClip(library.defeat);	
	}
	
}
