/*
 * On Awake, gives the Ninja on the same object this component's target as its originalTarget.
 */
using UnityEngine;

public class Point : MonoBehaviour 
{
	Ninja ninja;
	public Vector2 target = new Vector2(300f, 100f);

	void Awake()
	{
		ninja = GetComponent<Ninja>();
		ninja.originalTarget = target;
	}
}
