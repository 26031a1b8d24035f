/*
 * Plays one press-and-hold gesture. The down animation runs first, then a hold of time seconds
 * with a marker drawn at the Point bone, then the up animation. When that finishes the object
 * destroys itself.
 */
using UnityEngine;
using Spine;

public class PressGesture : Gesture 
{
	GestureState gestureState;
	float progress = 0f;
	float time = 1f;


	public override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Disabling the gesture also destroys it.
	/// </summary>
	void OnDisable()
	{
		Destroy (gameObject);
	}

	// Update is called once per frame
	public void Update () 
	{
		switch (gestureState) 
		{
		case GestureState.Down:
			// Set again every frame until the down animation completes.
			Play_Down(false);
			if (animation.state.IsComplete()) 
			{
				Play_Hold(false);
				gestureState = GestureState.Hold;
			}
			break;
		case GestureState.Hold:
			DrawObjectAtPoint(ref holdSprite, holdPrefab);
			progress += Time.deltaTime;

			// With time 1, the marker is removed on the first frame the hold total exceeds one
			// second, and progress resets.
			if (progress > time) {
				progress = 0f;
				Destroy(holdSprite);
				Play_Up(false);
				gestureState = GestureState.Up;
			}
			break;
		case GestureState.Up:
			if (animation.state.IsComplete()) 
			{
				Destroy(gameObject);
			}
			break;
		
		}
	}

	public override void DrawObjectAtPoint (ref GameObject drawnObject, GameObject prefab)
	{
		base.DrawObjectAtPoint (ref drawnObject, prefab);
	}
}
