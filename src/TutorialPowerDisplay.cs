/*
 * A PowerDisplay with a group of info objects shown or hidden together; its overrides only call
 * the base.
 */
using UnityEngine;

public class TutorialPowerDisplay : PowerDisplay 
{
	public GameObject[] info;

	public override void Assign (float time, int spriteIndex)
	{
		base.Assign (time, spriteIndex);
	}

	public override void Update () 
	{
		base.Update ();
	}

	public override void AddTime (float time)
	{
		base.AddTime (time);
	}

	public void ToggleInfo(bool value)
	{
		// The first entry's state stands for the whole group, so info needs at least one element.
		if(info[0].activeSelf != value)
		{
			foreach(GameObject g in info)
			{
				g.SetActive(value);
			}
		}
	}


}
