using UnityEngine;

public class TutorialPlayerSlash : Tutorial {

	private bool complete = false;
	private bool started = false;
	
	public TutorialSlashPower power;
	private TutorialProgress tp_progress;
	
	public override void Awake ()
	{
		base.Awake ();
		tp_progress = (TutorialProgress)FindObjectOfType (typeof(TutorialProgress));
	}
	
	/// <summary>
    /// Once the tutorial it has started it will progress onto the next tutorial when its finished. Turn off edit mode here so the player can use it
    /// </summary>
	private void OnEnable ()
	{
		if (!complete) {
			tp_progress.Activity (false);
		}
	}

	/// <summary>
    /// If the next tutorial has yet to start, the game should not be let off in edit mode. Therefore turn it on if it hasn't started. This is only to be safe
    /// </summary>
	private void OnDisable ()
	{
		if (!tp_progress.IsNextActive ()) {
			tp_progress.Activity (true);
		}

	}

	/// <summary>
    /// Checks if the tutorial has been completed by calling the power Complete function, uses the path to check correct production, in order to complete
    /// </summary>
	public void Update () {
		if (started) {
			if (power.Complete ()) {
				complete = true;
			}
		}
		
		if (complete) {
			Complete ();
		}

	}

	//  Activated when the user has been asked to swipe, activating edit mode and started correct path checking, no longer waits
	public void FirstSlash ()
	{
		started = true;
	}
	
	// Turns edit mode on off when the slash has been correctly completed
	public void Complete ()
	{
		if (!tp_progress.IsNextActive ()) {
			tp_progress.Activity (true);
		}
	}

}
