/*
 * Shows one power's tutorial count as "X" plus the number, read from the TutorialPowerManager two
 * levels up. The power index comes from the parent's ActivatePowers.
 */
using UnityEngine;

public class TutorialPowerText : PowerText 
{
	TutorialPowerManager tutorialManager;

	public override void Start ()
	{
		textMesh = GetComponent<tk2dTextMesh>();
		// Needs the manager on the grandparent and ActivatePowers on the parent.
		tutorialManager = transform.parent.parent.GetComponent<TutorialPowerManager>();
		ActivatePowers activate = transform.parent.GetComponent<ActivatePowers>();
		powerIndex = (int)activate.sem_power;
	}

	public override void Update ()
	{
		// Text is rebuilt only when the count changes; a count of 3 shows "X3".
		if(tutorialManager.tutorialPowerCount[powerIndex] != lastCount)
		{
			textMesh.text = "X" + tutorialManager.tutorialPowerCount[powerIndex].ToString();
			textMesh.Commit();
		}

		lastCount = tutorialManager.tutorialPowerCount[powerIndex];
	}
}
