using UnityEngine;

public class TutorialProgress : MonoBehaviour 
{
	tk2dUIItem nextButton;

	internal tk2dSprite buttonGraphic;
	internal tk2dTextMesh buttonText;

	/// <summary>The tutorial's steps in the order they are shown; the first is shown at the start.</summary>
	public GameObject[] steps;
	int current;

	// Use this for initialization
	public void Awake () 
	{
		FindComponents();
	}

	void OnEnable()
	{
		nextButton.OnClick += Next;
	}

	void OnDisable()
	{
		nextButton.OnClick -= Next;
	}

	/// <summary>
	/// Hides the current step and shows the next; past the last step the tutorial is recorded as completed,
	/// its bonus is paid the first time only, and the menu is loaded.
	/// </summary>
	void Next()
	{
		steps[current].SetActive(false);
		if (++current < steps.Length)
		{
			steps[current].SetActive(true);
			return;
		}
		if (!Wrapper.Instance.TutorialCompleted)
			Wrapper.Instance.AddDiscipline(ScoreController.DISCIPLINE_BONUS);
		Wrapper.Instance.TutorialCompleted = true;
		KeyLibrary.Instance.SaveTutorialComplete();
		LoadManager.Instance.LoadLevel("Menu");
	}

	internal virtual void Activity(bool value)
	{
		if (nextButton != null) 
		{
			nextButton.enabled = value;
			
			if (value) {
				buttonGraphic.color = Color.white;
				buttonText.color = Color.white;
			}
			else {
				buttonGraphic.color = Color.grey;
				buttonText.color = Color.grey;
			}
			buttonText.Commit();
		}
		else 
		{
			FindComponents();	
			Activity(value);
		}
	}

	public bool IsNextActive()
	{
		bool value = true;
		if (!nextButton.enabled) {
			value = false;
		}
		return value;
	}

	public void FindComponents()
	{
		nextButton = GetComponent<tk2dUIItem>();
		buttonGraphic = nextButton.GetComponentInChildren<tk2dSprite>();
		buttonText = nextButton.GetComponentInChildren<tk2dTextMesh>();
	}
}
