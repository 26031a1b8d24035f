/*
 * Freezes and resumes gameplay by toggling the enabled flag on every active component of the
 * gameplay types and by stopping the score clock. PauseTheGame flips pauseState, and Update then
 * matches the visible UI to that state on every frame: it shows or hides the pause button and the
 * menu, and unlocks or locks the three building colliders. GameComplete and InGamePause reuse the
 * same helpers for partial freezes. Each helper searches the scene on every call, so it only
 * reaches objects that exist and are active at that moment.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

	public tk2dUIItem pauseButton;
	public GameObject menuObject;
	
	private enum PauseState
	{
		Paused,
		None
	}
	
	/// <summary>
	/// Update reads this every frame, so changing it is enough to swap the pause button, the menu
	/// and the building colliders on the next frame.
	/// </summary>
	private PauseState pauseState = PauseState.None;

	GameObject mainHall;
	GameObject pagoda;
	GameObject trainingHall;

	static Pause instance;

	/// <summary>
	/// When no instance exists it logs an error and returns null, so callers must handle null.
	/// </summary>
	public static Pause Instance
	{
		get
		{
			if (instance == null)
			{
				Debug.LogError ("Pause Instance is null");
				return null;
			}
			
			return instance;
		}
	}
		
	void Awake () 
	{
		instance = this;
	}
		
	void Start () 
	{
		pauseState = PauseState.None;
		// Each tag must be on an object that has a collider, because BuildingColliders
		// dereferences all three without null checks.
		mainHall = GameObject.FindGameObjectWithTag ("MainHall");
		trainingHall = GameObject.FindGameObjectWithTag ("TrainingHall");
		pagoda = GameObject.FindGameObjectWithTag ("Pagoda");
	}
	
	/// <summary>
	/// Runs every frame and keeps the UI in line with pauseState, so changes made through
	/// GameComplete also show up here.
	/// </summary>
	void Update () 
	{
		switch (pauseState)
		{
		case PauseState.None:
			//show pause button
			if (!pauseButton.gameObject.activeSelf)
			{
				pauseButton.gameObject.SetActive (true);
				pauseButton.GetComponent<tk2dUIItem>().enabled = true;
			}
			BuildingColliders (true);
			if (menuObject.activeSelf)
			{
				menuObject.SetActive (false);
			}
			break;
		case PauseState.Paused:
			//hide pause button
			if (pauseButton.gameObject.activeSelf)
			{
				pauseButton.gameObject.SetActive (false);
			}
			//disable all the colliders
			BuildingColliders (false);
			if (!menuObject.activeSelf)
			{
				menuObject.SetActive (true);
			}
				break;
			}
	}


	/// <summary>
	/// Subscribing on enable and unsubscribing on disable keeps a re-enabled component from
	/// handling each click twice.
	/// </summary>
	void OnEnable()
	{
		pauseButton.OnClick += PauseTheGame;
	}

	void OnDisable()
	{
		pauseButton.OnClick -= PauseTheGame;
	}

	void OnDestroy ()
	{
		pauseButton.OnClick -= PauseTheGame;
	}

	/// <summary>
	/// Acts as a toggle: the first call freezes everything and the next call unfreezes the same
	/// systems. Because the pause button is hidden while paused, the resume call has to come from
	/// somewhere else.
	/// </summary>
	public void PauseTheGame()
	{
		switch (pauseState)
		{
		case PauseState.None:
			//pause the game
			SpawnManager(false);
			Ninjas (false);
			SpecialWeapons (false);
			Buildings (false);
			Powers (false);
			SpineAnimations (false);
			SpineEffects (false);
			SlashEffects (false);
			tk2dAnimations (false);
			tk2dUIItems (false);
			Bombs (false);
			FloatingScores (false);
			ScoreTimer (false);
				pauseState = PauseState.Paused;
				break;
		case PauseState.Paused:
			//resume the game
			SpawnManager(true);
			Ninjas (true);
			SpecialWeapons (true);
			Buildings (true);
			Powers (true);
			SpineAnimations (true);
			SpineEffects (true);
			SlashEffects (true);
			tk2dAnimations (true);
			tk2dUIItems (true);
			Bombs (true);
			FloatingScores (true);
			ScoreTimer (true);
				pauseState = PauseState.None;
				break;
			}

	}

	/// <summary>
	/// Freezes only part of the game, leaving bombs, powers, buildings and UI items running. It
	/// then marks the state as Paused so that Update shows the menu and locks the buildings. A
	/// later PauseTheGame call would go down the resume branch.
	/// </summary>
	public void GameComplete()
	{
		SpawnManager (false);
		Ninjas (false);
		SpecialWeapons (false);
		ScoreTimer (false);
		SpineAnimations (false);
		SpineEffects (false);
		tk2dAnimations (false);
		SlashEffects (false);
		pauseState = PauseState.Paused;
	}

	bool inGamePaused;

	/// <summary>
	/// The value is passed straight through, so false freezes and true resumes. The pause state and
	/// the UI are left unchanged.
	/// </summary>
	public void InGamePause (bool value)
	{
		SpawnManager (value);
		Ninjas (value);
		SpecialWeapons (value);
		SpineAnimations (value);
		SpineEffects (value);
		tk2dAnimations (value);
		SlashEffects (value);
		Bombs (value);
		Powers (value);

		inGamePaused = !value;
	}
	

	
	void SpawnManager (bool value)
	{
		SpawnManager[] spawnManagers= (SpawnManager[])FindObjectsOfType (typeof(SpawnManager));
		foreach(SpawnManager spawn in spawnManagers)
		{		
			if (spawn.waveTextObject!=null)
			{
				// The wave indicator lives on another object, so it has to be toggled on its own
				// to stop together with its spawner.
				spawn.waveTextObject.GetComponent<WaveIndicator>().enabled = value;
			}
			spawn.enabled = value;
		}
	}
	

	void Buildings (bool value)
	{
		TempleUIITemReceiver[] temples = (TempleUIITemReceiver[]) FindObjectsOfType(typeof(TempleUIITemReceiver));
		foreach (TempleUIITemReceiver temple in temples)
		{
			temple.enabled = value;
		}
	}

	void Ninjas (bool value)
	{
		Ninja[] ninjas = (Ninja[]) FindObjectsOfType(typeof(Ninja));
		foreach (Ninja ninja in ninjas)
		{
			ninja.enabled = value;
		}
	}


	void Powers (bool value)
	{
		SpecialEffectsManager[] speffmanagers = (SpecialEffectsManager[]) FindObjectsOfType(typeof(SpecialEffectsManager));
		foreach (SpecialEffectsManager speffmanager in speffmanagers)
		{
			speffmanager.enabled = value;
		}

		SpecialEffect[] speffs = (SpecialEffect[]) FindObjectsOfType(typeof(SpecialEffect));
		foreach (SpecialEffect speff in speffs)
		{
			speff.enabled = value;
		}

		ShowHidePowers[] powers = (ShowHidePowers[]) FindObjectsOfType(typeof(ShowHidePowers));
		foreach (ShowHidePowers power in powers)
		{
			power.enabled = value;
		}

		PowerDisplay[] powerdisplays = (PowerDisplay[]) FindObjectsOfType(typeof(PowerDisplay));
		foreach (PowerDisplay powerdisplay in powerdisplays)
		{
			powerdisplay.enabled = value;
		}

	}

	void SpecialWeapons (bool value)
	{
		SpecialWeapon[] weapons = (SpecialWeapon[]) FindObjectsOfType(typeof(SpecialWeapon));
		foreach (SpecialWeapon weapon in weapons)
		{
			weapon.enabled = value;
		}

		Spin[] spins = (Spin[]) FindObjectsOfType(typeof(Spin));
		foreach (Spin spin in spins)
		{
			spin.enabled = value;
		}
	}

	void SpineAnimations(bool value)
	{
		tk2dSpineAnimation[] animations = (tk2dSpineAnimation[]) FindObjectsOfType(typeof(tk2dSpineAnimation));
		foreach (tk2dSpineAnimation animation in animations)
		{
			animation.enabled = value;
		}
	}
	
	void tk2dAnimations(bool value)
	{
		tk2dSpriteAnimator[] animators = (tk2dSpriteAnimator[]) FindObjectsOfType(typeof(tk2dSpriteAnimator));
		foreach (tk2dSpriteAnimator animator in animators)
		{
			animator.enabled = value;
		}
	}
	
	void BuildingColliders(bool value)
	{
		// Each write is guarded by a check, so Update's per-frame call does nothing once the
		// collider already matches.
		if (mainHall.collider.enabled != value)
		{
			mainHall.collider.enabled = value;
		}

		if (pagoda.collider.enabled!= value)
		{
			pagoda.collider.enabled =value;
		}

		if (trainingHall.collider.enabled!=value)
		{
			trainingHall.collider.enabled = value;
		}

	}

	void tk2dUIItems (bool value)
	{
		tk2dUIItem[] items = (tk2dUIItem[]) FindObjectsOfType(typeof(tk2dUIItem));
		foreach (tk2dUIItem item in items)
		{
			item.enabled = value;
		}

		// Disabling every tk2dUIItem would also lock the pause menu, so its direct children are
		// switched back on. Nested buttons are not reached.
		if (!value)
		{
			for (int i=0; i<menuObject.transform.childCount; i++)
			{
				if (menuObject.transform.GetChild(i).GetComponent<tk2dUIItem>() != null)
				{
					menuObject.transform.GetChild(i).GetComponent<tk2dUIItem>().enabled = true;
				}
			}
		}

	}

	void Bombs (bool value)
	{
		Bomb[] bombs= (Bomb[])FindObjectsOfType (typeof(Bomb));
		foreach(Bomb bomb in bombs)
		{
			bomb.enabled = value;
		}
	}

	void SpineEffects (bool value)
	{
		SpineEffectDestroyer[] spines = (SpineEffectDestroyer[])FindObjectsOfType (typeof(SpineEffectDestroyer));
		foreach(SpineEffectDestroyer spine in spines)
		{
			spine.enabled = value;
		}
	}

	void FloatingScores (bool value)
	{
		FloatingText[] scores = (FloatingText[])FindObjectsOfType (typeof(FloatingText));
		foreach(FloatingText score in scores)
		{
			score.enabled = value;
		}
	}

	void SlashEffects (bool value)
	{
		Slash[] slashs = (Slash[])FindObjectsOfType (typeof(Slash));
		foreach( Slash slash in slashs)
		{
			slash.enabled = value;
		}
	}

	void ScoreTimer (bool value)
	{
		// Only stops the clock from advancing, while the score itself is left untouched.
		ScoreController.Instance.trackTime = value;
	}
}
