using UnityEngine;

public class CustomGestureManager : MonoBehaviour {
	private Ray ray;
	private RaycastHit hit;
	private Vector3 v_touchPosition;
	internal GameObject g_tk2dObject;
	internal GameObject g_tk2dObjectHovered;

	// To be called when a player finger is hovering / dragging somewhere on the screen
	public string 	HoverMethodToTrigger;
	public string 	HoverMethodToUntrigger;
	// To be called when a player lifts the finger from touching the screen
	public string 	ReleaseMethodToTrigger;

	/*
	 *	Note the raycast hits all collidders in the scene as the mask variable is not set.
	 *	To find out how to use the raycastMask, see:
	 *	http://unity3d.com/support/documentation/ScriptReference/Physics.Raycast.html
	 *	
	 *	Basically, if you set the mask, only the objects with the same layer as in your layer mask
	 *	will be picked up. You need to bit shift a layer number to have a layer mask. Just declare your mask like this:
	 *	
	 *	public LayerMask raycastLayerMask = 1 << 8; //note the 8 stands for the 8th layer. 
	 *	                                            //You need to have stuff assigned to that layer in your scene
	 */
	public LayerMask raycastLayerMask = ~0;

	internal static bool b_touch_released;
	internal static bool b_touch_pressed;

	// Use this for initialization
	void Start () {
		v_touchPosition = Vector3.zero;
		b_touch_pressed = false;
		b_touch_released = false;
	}
	
	// Update is called once per frame
	void Update () {
		v_touchPosition = Vector3.zero;

		if(Input.touchCount > 0)
		{
			Touch t_touch = Input.touches[0];
			v_touchPosition = new Vector3(t_touch.position.x, t_touch.position.y);
		}
		else
		{
			v_touchPosition = Input.mousePosition;
		}

		// Creates a ray from the mouse click position
		ray = Camera.mainCamera.ScreenPointToRay(v_touchPosition);
		
		if ( Physics.Raycast(ray, out hit, Camera.mainCamera.farClipPlane, raycastLayerMask) )
		{
			g_tk2dObject = hit.collider.gameObject;
		}
		else
		{
			g_tk2dObject = null;
		}

		if(g_tk2dObject != g_tk2dObjectHovered && g_tk2dObjectHovered != null)
		{
			g_tk2dObjectHovered.SendMessage(HoverMethodToUntrigger, SendMessageOptions.DontRequireReceiver);
			g_tk2dObjectHovered = null;
		}



		if(!b_touch_pressed)
		{
			if(Input.touchCount > 0 || Input.GetMouseButton(0))
			{
				b_touch_pressed = true;
				b_touch_released = false;
			}
		}
		else
		{
			if(b_touch_pressed)
			{
				if(Input.touchCount == 0 && !Input.GetMouseButton(0))
				{
					b_touch_pressed = false;
					b_touch_released = true;
				}
			}
		}
		
		if(g_tk2dObject != null && HoverMethodToTrigger.Length > 0)
		{
			g_tk2dObject.SendMessage(HoverMethodToTrigger, SendMessageOptions.DontRequireReceiver);
			g_tk2dObjectHovered = g_tk2dObject;
		}

		if(b_touch_released && g_tk2dObject != null)
		{
			g_tk2dObject.SendMessage(ReleaseMethodToTrigger, SendMessageOptions.DontRequireReceiver);
			b_touch_released = false;
		}
	}
}
