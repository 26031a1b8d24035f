/*
 * Plays the in-game playlist and the game-over music. Each frame Update does one of three things:
 * starts the next track when the current one ends, runs the game-over sequence once
 * GameCompleteController reports completion, or, after NewLevel, fades both sources and destroys
 * itself. Start adds two AudioSources, a non-looping one for tracks and a looping one for the
 * game-over clip, which starts silent. Every Awake overwrites instance, so Instance returns the
 * newest object.
 */
using UnityEngine;

public class GameAudio : AudioController {

	AudioSource musicSource;
	AudioSource overSource;
	
	AudioLibrary library;
	
	static GameAudio instance;
	
	public static GameAudio Instance
	{
		get
		{
			return GameAudio.instance;
		}
	}
	
	bool destroy;
	bool backToMenu;
	/// <summary>
	/// Next playlist position; NextSong returns the index it played plus one.
	/// </summary>
	int index;
	
	void Awake()
	{
		instance = this;
	}
	
	public override void Start () {
		base.Start();
		
		library = AudioLibrary.Instance;
		Initialize();
		
		overSource.volume = 0f;
		musicSource.volume = ApplyGlobalOverride(maxVolume);
		musicSource.Play();
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Update()
	{
		if(!destroy)
		{
			if(!GameCompleteController.Instance.gameComplete)
			{
				if(!musicSource.isPlaying)
					index = NextSong(index);
			}
			else
				GameOver();
		}
		else
			DestroyPrep();

	}
	
	void Initialize()
	{
		musicSource = gameObject.AddComponent<AudioSource>();
		overSource = gameObject.AddComponent<AudioSource>();
		
		overSource.loop = true;
		musicSource.loop = false;
		
		musicSource.clip = library.slowInto;
		overSource.clip = library.gameComplete;
	}
	
	void GameOver()
	{
		Fade(musicSource);
		// While the over source is not playing, this branch sets grow, plays the victory or defeat
		// clip, and schedules the loop to start after that clip's delay; otherwise Grow raises its
		// volume.
		if(!overSource.isPlaying)
		{
			grow = true;
			bool newHigh = ScoreController.Instance.NewHighScore;
			float delayTime = 0f;
			if(newHigh)
			{
				SFXController.Instance.Play_Vicotry();
				delayTime = 7.2f;
			}
			else
			{
				SFXController.Instance.Play_Defeat();
				delayTime = 5.8f;
			}
		
			overSource.volume = ApplyGlobalOverride(maxVolume);
			overSource.PlayDelayed(delayTime);
		}
		else if(grow)
			Grow(overSource);
	}
	
	public void NewLevel(bool toMenu = false)
	{
		destroy = true;
		backToMenu = toMenu;
	}
	
	public void DestroyPrep()
	{
		// fade is set on every frame so both Fade calls run. The object is destroyed once a call
		// drops a source to zero and clears the flag.
		fade = true;
		Fade(overSource);
		Fade(musicSource);
		if(!fade)
			Destroy(this.gameObject);

	}
	
	internal int NextSong(int index)
	{
		switch(index)
		{
		case 0:
			musicSource.clip = library.slow01;
		break;
		case 1:
			musicSource.clip = library.slow02;
		break;
		case 2:
			musicSource.clip = library.fast01;
		break;
		case 3:
			musicSource.clip = library.fast02;
		break;
		case 4:
			musicSource.clip = library.fast03;
		break;
		case 5:
			musicSource.clip = library.fast01;
			break;
		case 6:
			musicSource.clip = library.fast01;
			break;
		// Any index past 6 falls back to 0 and plays slow01. For example, index 7 plays slow01 and
		// returns 1, the same as index 0.
		default:
				index = 0;
				Debug.Log("index reset");
			
		goto case 0;
		}
		
		musicSource.Play();
		return index = index + 1;
	}
}
