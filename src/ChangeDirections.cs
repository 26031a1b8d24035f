/*
 * Shows instruction text for a ChangeNinjaGesture. While the gesture is not done, its Hold, Move
 * and Release stages map to prompts. After that it hands over to the base spawn prompts, which
 * read the same object through the inherited gesture field.
 */
using UnityEngine;

public class ChangeDirections : SpawnDirections 
{
	ChangeNinjaGesture c_gesture;
	/// <summary>
	/// Skips the base lookup, so the gesture is found in Update instead.
	/// </summary>
	public override void Start ()
	{
		text = GetComponent<tk2dTextMesh>();
	}
	
	public override void Update ()
	{
		if (c_gesture == null) {
			c_gesture = (ChangeNinjaGesture)FindObjectOfType(typeof(ChangeNinjaGesture));
			// Shares the found object with the base class, so base.Update reads this gesture and
			// does not search for another SpawnGesture.
			gesture = c_gesture;
			text.text = " ";
			text.Commit();
		}
		else {
			if (!c_gesture.done) {
				switch(c_gesture.changeState) {
					case ChangeNinjaGesture.ChangeState.Hold:
						text.text = "Press and Hold";
						break;
					case ChangeNinjaGesture.ChangeState.Move:
						text.text = "Move To a Image";
						break;
					case ChangeNinjaGesture.ChangeState.Release:
						text.text = "Release";
						break;
				}
				text.Commit();
			}
			else {
				base.Update();
			}
		}
	}
}
