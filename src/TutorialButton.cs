/*
 * Loads the "Tutorial" level when this tk2d UI item is clicked. The handler is attached only while
 * the object is enabled.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour {

	private tk2dUIItem tutorialButton;

	private void Start ()
	{
		tutorialButton = GetComponent<tk2dUIItem> ();
	}

	private void OnEnable ()
	{

		// OnEnable can run before Start, so the item is fetched here if it is still missing.
		if (tutorialButton == null) {
			tutorialButton = GetComponent<tk2dUIItem> ();
		}
		tutorialButton.OnClick += GoToTutorial;

	}

	private void OnDisable ()
	{
		if (tutorialButton != null) {
			tutorialButton.OnClick -= GoToTutorial;
		}

	}

	public void GoToTutorial ()
	{
		LoadManager.Instance.LoadLevel ("Tutorial");
	}
}
