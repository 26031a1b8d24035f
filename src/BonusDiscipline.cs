/*
 * Keeps its object shown only until Wrapper reports the tutorial completed, and does nothing when
 * no Wrapper instance exists.
 */
using UnityEngine;

public class BonusDiscipline : MonoBehaviour 
{
	void OnEnable()
	{
		if (Wrapper.Instance != null) 
		{
			if (!Wrapper.Instance.TutorialCompleted) 
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
}
