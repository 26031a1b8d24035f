/*
 * Shows a one-word prompt for the first SpawnGesture it finds: Press, Drag or Release for its
 * Down, Hold and Up states. While none is found it searches every frame and shows blank text.
 */
using UnityEngine;

public class SpawnDirections : MonoBehaviour 
{
	protected tk2dTextMesh text;
	/// <summary>
	/// Protected so ChangeDirections can supply its own gesture.
	/// </summary>
	protected SpawnGesture gesture;

	// Use this for initialization
	public virtual void Start () 
	{
		text = GetComponent<tk2dTextMesh>();
		gesture = (SpawnGesture)FindObjectOfType (typeof(SpawnGesture));
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if (gesture == null) 
		{
			gesture = (SpawnGesture)FindObjectOfType (typeof(SpawnGesture));
			text.text = " ";
			text.Commit();
		}
		else
		{
			switch (gesture.gestureState)
			{
			case GestureState.Down:
				text.text = "Press";
				break;
			case GestureState.Hold:
				text.text = "Drag";
				break;
			case GestureState.Up:
				text.text = "Release";
				break;
			}
			
			text.Commit();
		}
	}
}
