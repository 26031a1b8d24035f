/*
 * Runs the three special powers. Each has an effect timer and a cooldown counter. A power can
 * start only when its cooldown has reached its threshold and a charge exists, either
 * score-unlocked or held by Wrapper. StartEffect spends a charge (score charges first), extends
 * the effect timer, resets the cooldown, counts and saves the use, and shows or extends a display.
 * Update ticks the timers and lays the displays out in a column.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialEffectsManager : MonoBehaviour {
	public enum SpecialPowers {TIMEWARP, EXPLOSIVE_NINJAZ, SLASH_TIMEWARP} 
		
	protected static SpecialEffectsManager instance;
	
	public float f_timewarpTime;
	public float f_explosiveNinjazTime;
	public float f_slashTimewarpTime;
	
	public float f_timewarpTimeBeforeActivated;
	public float f_explosiveNinjazTimeBeforeActivated;
	public float f_slashTimewarpTimeBeforeActivated;
	
	internal float _f_timewarpTime;
	internal float _f_explosiveNinjazTime;
	internal float _f_slashTimewarpTime;
	
	internal bool	b_doneSlashTimewarp;
	
	internal float _f_timewarpTimeBeforeActivated;
	internal float _f_explosiveNinjazTimeBeforeActivated;
	internal float _f_slashTimewarpTimeBeforeActivated;
	
	public GameObject powerDisplayPrefab;
	public GameObject powerDisplayParent;
	public List<GameObject> powerDisplays = new List<GameObject>();
	internal Vector2 displayBasePos = new Vector2(270, 250);
	
	public float depth = 2f;
	
	private int[] scoreUnlockedPowers = new int[3];
	
	public int[] activePowers = new int[2];
	
	void Awake(){
		// The first instance becomes Instance; later ones never replace it.
		if(instance == null){
			instance = this;
		}
		
		// Starts true; StartEffect clears it for a slash timewarp, and SlashTimeWarpManager sets
		// it again when its ninja finishes or cannot spawn.
		b_doneSlashTimewarp = true;
	}
	
	public static SpecialEffectsManager Instance{
		get{
			return instance;
		}
	}
	
	public virtual bool CanTimeWarpBeActivated()
	{
		// Cooldown counters count up from 0 after each use, e.g. with a threshold of 30 the power
		// is ready 30 s later if a charge exists.
		return _f_timewarpTimeBeforeActivated
			>= f_timewarpTimeBeforeActivated && (
				Wrapper.Instance.unlockedPowers[0] > 0 ||
				scoreUnlockedPowers[0] > 0);
	}
	
	public virtual bool CanExplosiveNinjazBeActivated()
	{
		return _f_explosiveNinjazTimeBeforeActivated
			>= f_explosiveNinjazTimeBeforeActivated && (
				Wrapper.Instance.unlockedPowers[1] > 0 ||
				scoreUnlockedPowers[1] > 0);
	}
	
	public virtual bool CanSlashTimewarpBeActivated()
	{
		return _f_slashTimewarpTimeBeforeActivated
			>= f_slashTimewarpTimeBeforeActivated && (
				Wrapper.Instance.unlockedPowers[2] > 0 ||
				scoreUnlockedPowers[2] > 0);
	}
	
	public virtual void StartEffect(SpecialPowers _sp)
	{
		float displayTime = 0;
		int powerId = 0;
		int powersUsed = 0;
		
		switch(_sp)
		{
		case SpecialPowers.TIMEWARP:
			// Stacked uses divide the added time by their count: with f_timewarpTime 10, the first
			// use adds 10 s and a second use during the first adds 5 s.
			displayTime = f_timewarpTime / ++activePowers[0];
			_f_timewarpTime += f_timewarpTime / activePowers[0];
			_f_timewarpTimeBeforeActivated = 0; 
			if(scoreUnlockedPowers[0] > 0)
			{
				scoreUnlockedPowers[0]--;
				if(scoreUnlockedPowers[0] < 0) scoreUnlockedPowers[0] = 0;
			}
			else
			{
				// Reached only when there are no score charges; the saved count is floored at 0.
				Wrapper.Instance.unlockedPowers[0]--;
				if(Wrapper.Instance.unlockedPowers[0] < 0) Wrapper.Instance.unlockedPowers[0] = 0;
			}
			powerId = 0;
			powersUsed = ++Wrapper.Instance.powersUsed[0];
			Play_TimeWarpSFX();
			break;
		case SpecialPowers.EXPLOSIVE_NINJAZ:
			displayTime = f_explosiveNinjazTime / ++activePowers[1];
			_f_explosiveNinjazTime += f_explosiveNinjazTime / activePowers[1];
			_f_explosiveNinjazTimeBeforeActivated = 0;
			if(scoreUnlockedPowers[1] > 0)
			{
				scoreUnlockedPowers[1]--;
				if(scoreUnlockedPowers[1] < 0) scoreUnlockedPowers[1] = 0;
			}
			else
			{
				Wrapper.Instance.unlockedPowers[1]--;
				if(Wrapper.Instance.unlockedPowers[1] < 0) Wrapper.Instance.unlockedPowers[1] = 0;
			}
			powerId = 1;
			powersUsed = ++Wrapper.Instance.powersUsed[1];
			Play_BombSFX();
			break;
		case SpecialPowers.SLASH_TIMEWARP:
			// Slash timewarp does not divide by stacking; each use adds the full configured time.
			displayTime = f_slashTimewarpTime;
			_f_slashTimewarpTime += f_slashTimewarpTime;
			_f_slashTimewarpTimeBeforeActivated = 0;
			if(scoreUnlockedPowers[2] > 0)
			{
				scoreUnlockedPowers[2]--;
				if(scoreUnlockedPowers[2] < 0) scoreUnlockedPowers[2] = 0;
			}
			else
			{
				Wrapper.Instance.unlockedPowers[2]--;
				if(Wrapper.Instance.unlockedPowers[2] < 0) Wrapper.Instance.unlockedPowers[2] = 0;
			}
			b_doneSlashTimewarp = false;
			powerId = 2;
			powersUsed = ++Wrapper.Instance.powersUsed[2];
			Play_SlashSFX();
			break;
		}
		
		// Every power then updates its display, saves its use count and Wrapper's unlocks, and
		// shows the powers.
		DisplayNewPower(_sp, displayTime);
		KeyLibrary.Instance.SavePowersUsed(powerId, powersUsed);
		KeyLibrary.Instance.SavePowerUnlocks(Wrapper.Instance.unlockedPowers);
		ShowHidePowers.Instance.Show();
	}
	
	public int[] ScoreUnlockedPowers {
		get {
			return this.scoreUnlockedPowers;
		}
		set {
			scoreUnlockedPowers = value;
		}
	}
	
	public virtual void Update()
	{
		if(_f_timewarpTime > 0)
		{
			_f_timewarpTime -= Time.deltaTime;
		}
		else
		{
			// activePowers resets only once the effect timer runs out, so stacked uses keep
			// dividing until then.
			activePowers[0] = 0;
		}
		
		if(_f_explosiveNinjazTime > 0)
		{
			_f_explosiveNinjazTime -= Time.deltaTime;
		}
		else
		{
			activePowers[1] = 0;
		}

		// The slash timewarp has no stacking count to reset.
		if(_f_slashTimewarpTime > 0)
		{
			_f_slashTimewarpTime -= Time.deltaTime;
		}
		
		// Cooldowns keep counting even while an effect runs.
		_f_timewarpTimeBeforeActivated += Time.deltaTime;
		_f_explosiveNinjazTimeBeforeActivated += Time.deltaTime;
		_f_slashTimewarpTimeBeforeActivated += Time.deltaTime;
		
		ShowActivePowers();
	}
	
	public virtual void DisplayNewPower(SpecialPowers state, float displayTime)
	{
		bool b_updated = false;
		
		if(powerDisplays.Count > 0)
		{
			for(int i = 0; i < powerDisplays.Count; i++)
			{
				PowerDisplay pd = powerDisplays[i].GetComponent<PowerDisplay>();
				// A display whose SpriteId equals the power's enum value gets extra time instead
				// of a duplicate display.
				if(pd.SpriteId == (int)state)
				{
					pd.AddTime(displayTime);
					b_updated = true;
					break;
				}
			}
		}
		if(!b_updated)
		{
			GameObject powerDisplay = (GameObject)Instantiate(powerDisplayPrefab, displayBasePos, Quaternion.identity);
			powerDisplay.GetComponent<PowerDisplay>().Assign(displayTime, (int)state);
			powerDisplays.Add(powerDisplay);
			powerDisplay.transform.parent = powerDisplayParent.transform;
		}
	}
	
	public virtual void ShowActivePowers()
	{
		if(powerDisplays != null)
		{
			for(int i = 0; i < powerDisplays.Count; i++)
			{
				if(powerDisplays[i] == null)
				{	
					// Destroyed displays compare equal to null and are pruned; i-- keeps the next
					// one from being skipped.
					powerDisplays.Remove(powerDisplays[i]);						
					i--;	
				}
				else
				{
					// Displays stack 100 units apart downward from (270, 250), e.g. the third sits
					// at y = 50.
					powerDisplays[i].transform.position = new Vector3(displayBasePos.x, displayBasePos.y - i * 100,  depth);
				}	
			}
		}	
	}
	
	#region Play SFX
	/// <summary>
	/// All three power sounds play the same purchase clip.
	/// </summary>
	public void Play_BombSFX()
	{
		SFXController.Instance.Play_Purchase();
	}
	
	public void Play_TimeWarpSFX()
	{
		SFXController.Instance.Play_Purchase();
	}
	
	public void Play_SlashSFX()
	{
		SFXController.Instance.Play_Purchase();
	}
	#endregion
}
