/*
 * Tutorial special effects manager that limits each of three powers to a per-enable count and
 * records which powers have been used. Every enable refills the counts from
 * tutorialPowerCountOverride. Each Can...BeActivated check also needs its count above zero, and
 * StartEffect decrements the count and marks that power used. Complete() turns true once all three
 * have been used, and each display shows the info object matching the power.
 */
using UnityEngine;

public class TutorialPowerManager : SpecialEffectsManager {
	
	public GameObject[] information;
	public GameObject textBox;
	public bool show = true;

	/// <summary>
	/// Index 0 is time warp, 1 is explosive ninjaz and 2 is slash time warp. More than three
	/// entries would index past tutorialPowerCount in OnEnable.
	/// </summary>
	public int[] tutorialPowerCountOverride = new int[] {5, 5 ,5};
	internal int[] tutorialPowerCount = new int[3];

	/// <summary>
	/// Set by StartEffect and never cleared here, so they persist across re-enables.
	/// </summary>
	private bool[] complete = new bool[3];
	
	private void Awake ()
	{
		b_doneSlashTimewarp = true;
		ToggleGameObjects (false);
		// Makes the static SpecialEffectsManager.instance point at this tutorial manager.
		SpecialEffectsManager.instance = this;
	}
	
	private void OnEnable ()
	{
		for (int i = 0; i < tutorialPowerCountOverride.Length; i++) {
			tutorialPowerCount [i] = tutorialPowerCountOverride [i];
		}
	}

	private void OnDisable ()
	{
		if (powerDisplays.Count > 0) {
			for (int i = 0; i < powerDisplays.Count; i++) {
				Destroy (powerDisplays[i].gameObject);
			}
		}
	}

	public override bool CanTimeWarpBeActivated ()
	{
		// For example, with the timer ready but tutorialPowerCount[0] at 0, time warp stays
		// unavailable until the next OnEnable refills it.
		return _f_timewarpTimeBeforeActivated >= f_timewarpTimeBeforeActivated && tutorialPowerCount[0] > 0;
	}

	public override bool CanExplosiveNinjazBeActivated ()
	{
		return _f_explosiveNinjazTimeBeforeActivated >= f_explosiveNinjazTimeBeforeActivated && tutorialPowerCount[1] > 0;
	}

	public override bool CanSlashTimewarpBeActivated ()
	{
		return _f_slashTimewarpTimeBeforeActivated >= f_slashTimewarpTimeBeforeActivated && tutorialPowerCount[2] > 0;
	}

	public override void StartEffect (SpecialPowers _sp)
	{
		float powerUpTime = 0;
		
		switch (_sp) {
			case SpecialPowers.TIMEWARP:
				powerUpTime = f_timewarpTime;
				// Adds one more full duration to the running time rather than resetting it.
				_f_timewarpTime += f_timewarpTime;
				_f_timewarpTimeBeforeActivated = 0f;

			tutorialPowerCount[0]--;
			complete[0] = true;
				break;
			case SpecialPowers.EXPLOSIVE_NINJAZ:
				powerUpTime = f_explosiveNinjazTime;
				_f_explosiveNinjazTime += f_explosiveNinjazTime;
				_f_explosiveNinjazTimeBeforeActivated = 0f;

			tutorialPowerCount[1]--;
			complete[1] = true;
				break;
			case SpecialPowers.SLASH_TIMEWARP:
				powerUpTime = f_slashTimewarpTime;
				_f_slashTimewarpTime += f_slashTimewarpTime;
				_f_slashTimewarpTimeBeforeActivated = 0f;
				b_doneSlashTimewarp = false;

			tutorialPowerCount[2]--;
			complete[2] = true;
				break;
		}
		
		if(show) {			
			DisplayNewPower (_sp, powerUpTime);
		}
	}
	
	public override void DisplayNewPower (SpecialPowers state, float displayTime)
	{
		base.DisplayNewPower (state, displayTime);
		
		// The power's enum value indexes information directly, so that array must follow the
		// SpecialPowers order.
		ShowInfo ((int)state);
		
		
		// Only the first display keeps its info visible; every later one hides it.
		if (powerDisplays.Count > 1) {
			for (int i = 1; i < powerDisplays.Count; i++) {
				powerDisplays [i].GetComponent<TutorialPowerDisplay> ().ToggleInfo (false);
			}
		}
	}
	
	public override void ShowActivePowers ()
	{
		base.ShowActivePowers ();
		if (powerDisplays.Count == 1) {
			powerDisplays [0].GetComponent<TutorialPowerDisplay> ().ToggleInfo (true);
		}
	}
	
	public override void Update ()
	{
		base.Update ();
		
	}
	
	public void ShowInfo (int index)
	{
		
		textBox.SetActive (false);
		
		for (int i = 0; i < information.Length; i++) {
			if( i == index) {
				information [i].SetActive (true);
			} else {
				information[i].SetActive (false);
			}
		}
	}

	private void ToggleGameObjects (bool value)	{

		foreach (GameObject gObject in information) {
			gObject.SetActive (value);
		}

	}
	
	/// <summary>
	/// True only when each of the three powers has been started at least once.
	/// </summary>
	public bool Complete() {

		bool done = true;

		for (int i = 0; i < complete.Length; i++) {
			if(!complete[i]) {
				done = false;
				break;
			}
		}

		return done;
	}

	public bool Complete (int index) {

		return complete [index];

	}
}
