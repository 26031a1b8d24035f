using UnityEngine;

public class TutorialProgress : MonoBehaviour 
{
	tk2dUIItem nextButton;

	internal tk2dSprite buttonGraphic;
	internal tk2dTextMesh buttonText;

	// Use this for initialization
	public void Awake () 
	{
		FindComponents();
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
