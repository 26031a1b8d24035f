/*
 * A Tutorial that adds nothing, so Awake only places it at the inherited position.
 */
using UnityEngine;

public class Continue : Tutorial 
{
	public override void Awake()
	{
		base.Awake();
	}
}
