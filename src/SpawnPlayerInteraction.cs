using UnityEngine;

public class SpawnPlayerInteraction : MonoBehaviour {
	
	/// GESTURE VARIABLES ////
	private const float GESTURE_MIN_TIME = 0.05f;
	private const float FLICK_GESTURE_TIMELIMIT = 0.4f; // V2 Point to avoid flick errors by touching.. basically this will avoid touching errors

	internal bool b_doneMenu = false;

	internal Vector2 v_onDownPos; // V2 Point when the screen is first touched
	internal Vector2 v_onReleasePos; // V2 Point when the screen is touched and released
	internal Vector2 v_direction; // V2 Normalized Point which is result of subtracting Release v2 with On Down V2
	internal Vector2 v_currentPos;

	private float f_gestureTime; // Time variable to determine when the player wants to Flick or Hold a building
	internal E_GESTURE e_gesture = E_GESTURE.Invalid; // Gesture state for fliing and selecting..
	internal E_GESTURE_STATES e_gesture_state = E_GESTURE_STATES.Start; // Gesture states for indicating if a gesture is starting or completed

	public GameObject tutorialNinjaPrefab;
	internal GameObject ninjaLayer;
	internal CustomGestureManager cg_manager;
	
	private bool complete = false;

	public virtual void Start ()
	{
		cg_manager = GameObject.FindGameObjectWithTag ("CGM").GetComponent<CustomGestureManager> ();
		ninjaLayer = GameObject.FindGameObjectWithTag ("NinjaLayer");
	}
	
	public virtual void Update ()
	{
		CheckGesture ();
		
		if (e_gesture == E_GESTURE.Flick && v_direction != Vector2.zero) {
			GameObject ninjaHolder = (GameObject)Instantiate (tutorialNinjaPrefab, (Vector3)v_onDownPos, Quaternion.identity);
			ninjaHolder.GetComponent<Ninja> ().FlickedSetDirection (v_direction);
			complete = true;
			ninjaHolder.transform.parent = ninjaLayer.transform;
		}
		
		if (e_gesture_state == E_GESTURE_STATES.Release || (e_gesture_state == E_GESTURE_STATES.Hold && (b_doneMenu || (cg_manager.g_tk2dObject == null && CustomGestureManager.b_touch_released)))) {
			Initialize ();
		}
	}
	
	public virtual void Initialize ()
	{
		v_currentPos = Vector2.zero;
		
		v_onDownPos = Vector2.zero;
		v_onReleasePos = Vector2.zero;
		v_direction = Vector2.zero;
		
		if (e_gesture != E_GESTURE.Invalid) {
			e_gesture = E_GESTURE.Invalid;
		}
		if (e_gesture_state != E_GESTURE_STATES.Start) {
			e_gesture_state = E_GESTURE_STATES.Start;
		}

		b_doneMenu = true;
	}
	
	internal virtual void CheckGesture ()
	{
		v_currentPos = GetTouchPosition ();
		
		if (e_gesture_state > 0) {
			switch (e_gesture_state) {
				case E_GESTURE_STATES.Initial:
					f_gestureTime += Time.deltaTime;
					
					if (f_gestureTime > GESTURE_MIN_TIME) {
						if (Vector2.Distance (v_onDownPos, v_currentPos) < 10f) {
							if (f_gestureTime > FLICK_GESTURE_TIMELIMIT) {
								e_gesture = E_GESTURE.Hold;
								e_gesture_state = E_GESTURE_STATES.Hold;
								b_doneMenu = false;
							}
						} else {
							e_gesture = E_GESTURE.Undetermined;
						}
					}
					break;
				case E_GESTURE_STATES.Hold:
					break;
				case E_GESTURE_STATES.Release:
					if (e_gesture != E_GESTURE.Hold && f_gestureTime < FLICK_GESTURE_TIMELIMIT) {
						e_gesture = E_GESTURE.Flick;
						v_direction = v_onReleasePos - v_onDownPos;
						v_direction.Normalize();
					} else if (e_gesture == E_GESTURE.Hold) {

						e_gesture_state = E_GESTURE_STATES.Hold;
					}
					break;
			}
		}
	}
	
	public virtual Vector2 GetTouchPosition()
	{
		Vector2 v_holder = Vector2.zero;
		
		if (Input.touchCount > 0)
		{
			Touch t_first = Input.touches[0];
			v_holder = t_first.position;
		}
		else
		{
			v_holder = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
		return v_holder;
	}

	public virtual void OnDown ()
	{
		f_gestureTime = 0;
		e_gesture_state = E_GESTURE_STATES.Initial;
		v_onDownPos = GetTouchPosition();
	}

	public virtual void OnRelease()
	{
		if (e_gesture_state > 0) {
			v_onReleasePos = v_currentPos;
			e_gesture_state = E_GESTURE_STATES.Release;
		}
	}
	
	/// <summary>
	/// Determines whether this instance is complete.
	/// </summary>
	/// <returns><c>true</c> if this instance is complete; otherwise, <c>false</c>.</returns>
	public bool Complete() {
		return complete;
	}
}
