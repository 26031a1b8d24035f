/*
 * Turns a touch on a building into either a hold, which opens the ninja selection menu, or a
 * flick, which spawns the chosen ninja prefab. Each frame Update runs CheckGesture to move the
 * inherited gesture state from Initial to Hold or Release. A finished flick then instantiates the
 * static g_ninja prefab at the press point and marks the interaction complete. ChangeSpawnNinja
 * and GetSpawnNinja pick that prefab, record the type in GlobalConfig and set selected, so a flick
 * spawns only after a ninja has been chosen. Gestures are read only while interaction is true.
 */
using UnityEngine;

public class ChangeNinjaInteraction : TempleUIITemReceiver {
	
	/// <summary>
	/// The singleton instance.
	/// </summary>
	private static ChangeNinjaInteraction instance;
	/// <summary>
	/// This is the static accessor which allows you to access this class from anywhere in the game without having to find it
    /// EG:  GameObject.FindObjectOfType(typeof(ClassName));
	/// </summary>
	/// <value>The class instance.</value>
	public static ChangeNinjaInteraction Instance
	{
		get
		{
			return ChangeNinjaInteraction.instance;
		}
	}

	/// <summary>
	/// Set once a flick spawns a ninja and never cleared in this class; read through Complete().
	/// </summary>
	private bool complete = false;
	/// <summary>
	/// Gates spawning: set when a ninja type is chosen, cleared again whenever the object is
	/// enabled.
	/// </summary>
	private bool selected = false;
	/// <summary>
	/// While false, CheckGesture reads no touch and advances no state.
	/// </summary>
	public bool interaction = false;

	public void Awake () {
		// Each Awake overwrites the static field, so with several instances Instance returns
		// whichever woke last.
		instance = this;
	}
	
	public override void Start ()
	{
		base.Start ();
	}

	public override void Update ()
	{
		CheckGesture ();

		// Needs a chosen ninja, a flick and a non-zero direction. A release at the exact press
		// point normalizes to zero and spawns nothing.
		if (selected && e_gesture == E_GESTURE.Flick && v_direction != Vector2.zero) {
			// The press position is cast to Vector3 with z = 0, and the new ninja is parented
			// under ninjaLayer.
			GameObject ninjaHolder = (GameObject)Instantiate (TempleUIITemReceiver.g_ninja, (Vector3)v_onDownPos, Quaternion.identity);
			ninjaHolder.GetComponent<Ninja> ().FlickedSetDirection (v_direction);
			complete = true;
			ninjaHolder.transform.parent = ninjaLayer.transform;
		}
		
		// Resets after a release. During a hold it resets once b_doneMenu is set, or once the
		// touch is released while cg_manager.g_tk2dObject is null. The flick check above runs
		// first, so a spawn happens before the reset.
		if (e_gesture_state == E_GESTURE_STATES.Release || (e_gesture_state == E_GESTURE_STATES.Hold && (b_doneMenu || (cg_manager.g_tk2dObject == null && CustomGestureManager.b_touch_released)))) {
			Initialize ();
		}
	}

	internal override void Initialize ()
	{
		base.Initialize ();
	}
	
	public override void CheckGesture ()
	{
		if (interaction) {
			v_currentPos = GetTouchPosition ();
			
			if (e_gesture_state > 0) {
				switch (e_gesture_state) {
				case E_GESTURE_STATES.Initial:
					f_gestureTime += Time.deltaTime;
					
					// If the pointer stays within 10 units of the press past
					// FLICK_GESTURE_TIMELIMIT, the gesture becomes a hold. Moving further marks it
					// Undetermined, which can still become a flick if it is released before the
					// limit.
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
					// Opens the menu only in the main hall, and only if it is not already active.
					if (b_isMainHall && !g_ninjaSelectionMenu.activeSelf) {
						g_ninjaSelectionMenu.SetActive (true);
					}
					break;
				case E_GESTURE_STATES.Release:
					// For example, a press at (100,100) released at (100,200) before the limit
					// gives the direction (0,1).
					if (e_gesture != E_GESTURE.Hold && f_gestureTime < FLICK_GESTURE_TIMELIMIT) {
						e_gesture = E_GESTURE.Flick;
						v_direction = v_onReleasePos - v_onDownPos;
						v_direction.Normalize ();
					} else if (e_gesture == E_GESTURE.Hold) {
						
						// A release after a hold goes back to Hold, so Update's hold condition
						// decides when the gesture clears.
						e_gesture_state = E_GESTURE_STATES.Hold;
					}
					break;
				}
			}
		}
	}
	
	public override void OnDown ()
	{
		base.OnDown ();
	}
	
	public override void OnRelease ()
	{
		base.OnRelease ();
	}

	/// <summary>
	/// Writes the chosen prefab into the static g_ninja. A type with no case leaves g_ninja
	/// unchanged but is still recorded and still enables spawning.
	/// </summary>
	public override void ChangeSpawnNinja (GlobalConfig.NINJA_TYPES GC_NT_Ninja)
	{	
		// Set the ninja spawn difference for TempleUIItemOptions
		switch (GC_NT_Ninja) {
		case GlobalConfig.NINJA_TYPES.Basic:
			TempleUIITemReceiver.g_ninja = g_prefab_basic;
			break;
		case GlobalConfig.NINJA_TYPES.Katana:
			TempleUIITemReceiver.g_ninja = g_prefab_katana;
			break;
		case GlobalConfig.NINJA_TYPES.Tessen:
			TempleUIITemReceiver.g_ninja = g_prefab_tessen;
			break;
		case GlobalConfig.NINJA_TYPES.Manriki:
			TempleUIITemReceiver.g_ninja = g_prefab_manriki;
			break;
		case GlobalConfig.NINJA_TYPES.Bomber:
			TempleUIITemReceiver.g_ninja = g_prefab_bomber;
			break;
		case GlobalConfig.NINJA_TYPES.Fukiya:
			TempleUIITemReceiver.g_ninja = g_prefab_fukiya;
			break;
		case GlobalConfig.NINJA_TYPES.Shuriken:
			TempleUIITemReceiver.g_ninja = g_prefab_shuriken;
			break;
		case GlobalConfig.NINJA_TYPES.Elite:
			TempleUIITemReceiver.g_ninja = g_prefab_elite;
			break;
		}
		
		GlobalConfig.GC_Spawn_Type = GC_NT_Ninja;
		b_doneMenu = true;
		selected = true;
	}
	
    /// <summary>
    /// Has the same side effects as ChangeSpawnNinja but returns the prefab instead of writing
    /// g_ninja; an unmatched type returns null.
    /// </summary>
    public GameObject GetSpawnNinja(GlobalConfig.NINJA_TYPES GC_NT_Ninja)
    {
        GameObject temp = null;
		// Set the ninja spawn difference for TempleUIItemOptions
		switch (GC_NT_Ninja) {
            case GlobalConfig.NINJA_TYPES.Basic:
                temp = g_prefab_basic;
                break;
            case GlobalConfig.NINJA_TYPES.Katana:
                temp = g_prefab_katana;
                break;
            case GlobalConfig.NINJA_TYPES.Tessen:
                temp = g_prefab_tessen;
                break;
            case GlobalConfig.NINJA_TYPES.Manriki:
                temp = g_prefab_manriki;
                break;
            case GlobalConfig.NINJA_TYPES.Bomber:
                temp = g_prefab_bomber;
                break;
            case GlobalConfig.NINJA_TYPES.Fukiya:
                temp = g_prefab_fukiya;
                break; 
            case GlobalConfig.NINJA_TYPES.Shuriken:
                temp = g_prefab_shuriken;
                break;
            case GlobalConfig.NINJA_TYPES.Elite:
                temp = g_prefab_elite;
                break;
        }
		
		GlobalConfig.GC_Spawn_Type = GC_NT_Ninja;
		b_doneMenu = true;
		selected = true;
        return temp;
	}
	
	/// <summary>
    /// Disables the ability to swipe on top of the menu buildling
    /// </summary>
	private void OnEnable ()
	{
		// A ninja must be chosen again after each re-enable before a flick can spawn.
		selected = false;
	}
	
	/// <summary>
	/// Determines whether this instance is complete.
	/// </summary>
	/// <returns><c>true</c> if this instance is complete; otherwise, <c>false</c>.</returns>
	public bool Complete() {
		return complete;
	}
}
