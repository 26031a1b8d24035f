using UnityEngine;

public class TutorialPlayerSpawn : TutorialSpawn {

	private SpawnPlayerInteraction[] interaction;
	
	protected TutorialProgress tp_progress;
	internal bool complete = false;

	public override void Awake ()
	{
		base.Awake ();
		tp_progress = (TutorialProgress)FindObjectOfType (typeof(TutorialProgress));
	}

	/// <summary>
    /// If the tutorial has not been complete, the player shoudl be unable to use EDIT MODE. This is indicated here
    /// </summary>
	protected virtual void OnEnable ()
	{
		if (!complete) {
			tp_progress.Activity (false);
		}
	}
	
	/// <summary>
    /// Checks if edit mode should be turned back on once the tutorial ends. This is called just incase edit mode is needed for the next tutorial to start
    /// </summary>
	protected virtual void OnDisable ()
	{
		if (!tp_progress.IsNextActive ()) {
			tp_progress.Activity (true);
		}
	}

	private void Start ()
	{
		interaction = new SpawnPlayerInteraction[buildings.Length];
		for (int i = 0; i < buildings.Length; i++) {
			interaction [i] = buildings [i].GetComponent<SpawnPlayerInteraction> ();
		}
	}

    /// <summary>
    /// Overrides the update from the TutorialSpawn. Instead of waiting for the generic spawn, check to see if the user as used a player spawn. If the have turn off edit mode
    /// if the tutorial has finished
    /// </summary>
	public override void Update ()
	{
		if (!complete) {

			bool done = false;

			for (int i = 0; i < buildings.Length; i++) {
				if (interaction [i].Complete ()) {
					done = true;
				} else {
					done = false;
					break;
				}
			}

			if (done) {
				complete = true;
				tp_progress.Activity (true);
			}
		}
	}

}
