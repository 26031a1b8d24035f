/*
 * Links the music and sound-effect sliders to the audio players and saved settings. Start applies
 * the stored volumes to the sliders without firing their events. Update compares each progress bar
 * with last frame's value, applying and saving a volume only when it has moved.
 */
using UnityEngine;

public class Settings : MenuBehaviour {

	private BackgroundAudio backgroundMusic;
	public tk2dUIScrollbar backgroundSound;
	public tk2dUIProgressBar backgroundProgress;
	public float lastBackgroundProgress;

	public SFXController SFX;
	public tk2dUIScrollbar SFXSound;
	public tk2dUIProgressBar SFXProgress;
	public float lastSFXProgress;


	void Awake () {
		menuId = 5;
	}

	// Use this for initialization
	void Start () {
		// Without KeyLibrary the sliders keep their scene values.
		if(KeyLibrary.Instance != null){
			backgroundSound.SetScrollPercentWithoutEvent(KeyLibrary.Instance.LoadBackgroundVolume());
			lastBackgroundProgress = backgroundProgress.Value;
			SFXSound.SetScrollPercentWithoutEvent(KeyLibrary.Instance.LoadSFXVolume());
			lastSFXProgress = SFXProgress.Value;
		}
		// Falls back to the objects tagged for background and effect audio when none is assigned.
		if(backgroundMusic == null){
			backgroundMusic = GameObject.FindGameObjectWithTag("BackgroundAudio").GetComponent<BackgroundAudio>();
		}
		if(SFX == null){
			SFX = GameObject.FindGameObjectWithTag("SFXAudio").GetComponent<SFXController>();
		}
	}

	void Update(){
		if(lastBackgroundProgress != backgroundProgress.Value){
			backgroundMusic.AdjustVolume(backgroundProgress.Value);
			KeyLibrary.Instance.SaveBackgroundVolume(backgroundProgress.Value);
		}

		if(lastSFXProgress != SFXProgress.Value){
			SFX.AdjustVolume(SFXProgress.Value);
			KeyLibrary.Instance.SaveSFXVolume(SFXProgress.Value);
		}
		// Recorded every frame, so a slider being dragged saves once per frame that it moves.
		lastBackgroundProgress = backgroundProgress.Value;
		lastSFXProgress = SFXProgress.Value;
	}

	
	
}
