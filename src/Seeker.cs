/*
 * A hand gesture that Grid moves along a path. After the down animation it enters Hold, where it
 * moves along direction at speed and draws the hold marker each frame. Grid steers it with
 * SetDirection and ends it with Finished. Finished plays the up animation, and the object destroys
 * itself when that animation completes.
 */
using UnityEngine;
using Spine;

public class Seeker : Gesture 
{
	GestureState gestureState;
	
	public float speed;
	internal Vector3 direction = Vector3.zero;

	public override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	public void Start () 
	{
		Play_Down(false);
		bone = FindPoint();
	}

	/// <summary>
	/// Disabling the Seeker destroys it as well.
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
			if (animation.state.IsComplete()) 
			{
				gestureState = GestureState.Hold;
				Play_Hold(false);
			}
			break;
		case GestureState.Hold:
			// Translate moves along the object's own local axes, scaled by frame time.
			transform.Translate(direction * speed * Time.deltaTime);
			DrawObjectAtPoint(ref holdSprite, holdPrefab);
			break;
		case GestureState.Up:
			if (animation.state.IsComplete()) 
			{
				Destroy(gameObject);
			}
			break;
			
		}
	}

	/// <summary>
	/// The z of direction becomes 0.
	/// </summary>
	public void SetDirection(Vector2 _dir)
	{
		direction = _dir;
	}

	public void Finished()
	{
		Play_Up(false);
		// The marker is not recreated, because DrawObjectAtPoint is only called in Hold.
		Destroy(holdSprite);
		gestureState = GestureState.Up;
	}

	public override void DrawObjectAtPoint (ref GameObject drawnObject, GameObject prefab)
	{
		base.DrawObjectAtPoint (ref drawnObject, prefab);
	}
}
