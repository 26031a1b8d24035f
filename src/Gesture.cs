/*
 * Base for tutorial hand gestures driven by a tk2dSpineAnimation. The Play_ methods set the clip
 * name and looping. FindPoint finds the skeleton's "Point" bone. DrawObjectAtPoint creates an
 * object and then tracks it at that bone. Subclasses call these from their own Update state
 * machines.
 */
using UnityEngine;
using Spine;

public class Gesture : MonoBehaviour 
{
	internal Bone bone;
	public GameObject holdPrefab;
	internal GameObject holdSprite;
	internal tk2dSpineAnimation animation;

	internal string down = "TapDown";
	internal string hold = "TapHold";
	internal string up = "TapUp";
	internal string point = "Point";
	public virtual void Awake()
	{
		animation = GetComponent<tk2dSpineAnimation>();
	}

	public void Play_Down(bool loop)
	{
		// Without the animation component, the Play_ methods do nothing.
		if (animation != null) 
		{
			animation.animationName = down;
			animation.loop = loop;
		}
	}

	public void Play_Hold(bool loop)
	{
		if (animation != null) 
		{
			animation.animationName = hold;
			animation.loop = loop;
		}
	}

	public void Play_Up(bool loop)
	{
		if (animation != null) 
		{
			animation.animationName = up;
			animation.loop = loop;
		}
	}

	public Bone FindPoint()
	{
		Bone bone = GetComponent<tk2dSpineSkeleton>().skeleton.FindBone(point);
		return bone;
	}

	/// <summary>
	/// A call that has to create the object or find the bone does not position it; tracking starts
	/// on the next call. For example, bone WorldX 20, scale 1.5 and x 100 give x 130, and z is
	/// placed 0.1 beyond this object.
	/// </summary>
	public virtual void DrawObjectAtPoint(ref GameObject drawnObject, GameObject prefab)
	{
		if (drawnObject != null && bone != null) 
		{
			drawnObject.transform.position = new Vector3( ( ((bone.WorldX) * transform.localScale.x) + transform.position.x ) , ( ((bone.WorldY) * transform.localScale.y) + transform.position.y ) , transform.position.z + 0.1f);
		}
		else 
		{
			if (bone == null) 
			{
				bone = FindPoint();
			}
			
			if (drawnObject == null)
			{
				// Parented to the gesture, so it moves with it and goes away when the gesture is
				// destroyed.
				drawnObject = (GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
				drawnObject.transform.parent = transform;
			}
		}
	}
}
