/*
 * Plays one of the four slash effects, picked at random, when the object wakes.
 */
using UnityEngine;

public class SlashSFX : MonoBehaviour {
	void Awake()
	{
		// With int arguments the upper bound is excluded, so r runs from 0 to 3 and each case can
		// be reached.
		int r = Random.Range(0,4);
		switch(r)
		{
		case 0:
			SFXController.Instance.Play_Slash01();
			break;
			
		case 1:
			SFXController.Instance.Play_Slash02();
			break;
			
		case 2:
			SFXController.Instance.Play_Slash03();
			break;
			
		case 3:
			SFXController.Instance.Play_Slash04();
			break;
		}
	}
}
