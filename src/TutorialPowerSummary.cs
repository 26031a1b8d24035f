/*
 * Tutorial step that blocks progress until the TutorialPowerManager reports all three powers used.
 * StartScript must run before Update, because Update reads showHide, which StartScript assigns.
 * Update swaps the instruction text and arrow according to the ShowHidePowers state. OnEnable and
 * OnDisable turn progress activity off and back on.
 */
using UnityEngine;

public class TutorialPowerSummary : Tutorial {

	public GameObject powers;
	private ShowHidePowers showHide;
	
	public GameObject toggleButton;
	public GameObject toggleArrow;
	
	public GameObject[] hints;
	
	public tk2dTextMesh textMesh;
	public TutorialPowerManager manager;
	private TutorialProgress tp_progress;
	
	/// <summary>
	/// The arrow sits this many world units below the toggle button.
	/// </summary>
	private float heightOffset = 75;
	private string toggleText = "Press this Button\nto activate the\npower menu.\nTry It!";
	private string powerText = "Press the images to activate the power";
	
	private bool complete;
	
	public override void Awake ()
	{
		base.Awake ();
		tp_progress = (TutorialProgress)FindObjectOfType (typeof(TutorialProgress));
	}
	
	private void OnEnable ()
	{
		if (!complete) {
			tp_progress.Activity (false);
		}
	}
	
	private void OnDisable ()
	{
		if (!tp_progress.IsNextActive ()) {
			tp_progress.Activity (true);
		}
	}
	
	public void StartScript () {
		
		ToggleGameObjects (false);
		
		powers.SetActive (true);
        // SHP access
		showHide = powers.GetComponent<ShowHidePowers> ();
		showHide.Hide ();
		
	}
	
	private void Update () {
		
		switch (showHide.showState) {
		
		case ShowHidePowers.ShowState.Hide:
			
			if (toggleArrow.activeSelf) {
				toggleArrow.SetActive (false);
			}
			
			
			textMesh.text = powerText;
		
			textMesh.Commit ();

			break;

		case ShowHidePowers.ShowState.Show:
		
			if(!toggleArrow.activeSelf) {
				toggleArrow.SetActive (true);
			}
			ToggleGameObjects (false);
			// Activates the text mesh's parent, so its box shows while the menu is shown.
			textMesh.transform.parent.gameObject.SetActive (true);
			
			textMesh.text = toggleText;
			
			textMesh.Commit ();

			ArrowHeight ();

			break;

		}
		
		// This is still checked after completion, so Activity(true) repeats every frame once all
		// powers are used.
		if (manager.Complete ()) {
			complete = true;
			tp_progress.Activity (true);
		}

	}
	
	private void ArrowHeight () {
		
		if (toggleArrow.activeSelf) {
			toggleArrow.transform.position = new Vector3 (
				toggleArrow.transform.position.x,
				toggleButton.transform.position.y - heightOffset,
				toggleArrow.transform.position.z);
		}
		
	}

	private void ToggleGameObjects (bool value) {

		foreach (GameObject hint in hints) {
			if(hint.activeSelf != value) {
				hint.SetActive (value);
			}
		}

	}

}
