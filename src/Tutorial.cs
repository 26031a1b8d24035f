/*
 * Base for tutorial panels. Awake moves the object to a set local position, and tutorialID
 * defaults to 100.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public int tutorialID = 100;

	public Vector3 position = new Vector3(270f, 290f, 0f); 

	public virtual void Awake()
	{
		transform.localPosition = position;
	}
}
