/*
 * Turns touch or mouse gestures on a temple building into player actions. OnDown and OnRelease
 * record the start and end of a press. CheckGesture runs each Update, steps e_gesture_state
 * through Initial, Hold and Release, and classifies the gesture. A quick release becomes a Flick,
 * whose direction spawns the selected ninja prefab at the press point. A press held still past the
 * flick limit becomes a Hold, which on the main hall opens the ninja selection menu. Initialize
 * clears the gesture for the next touch.
 */
using UnityEngine;

public class TempleUIITemReceiver : MonoBehaviour
{
    /// <summary>
    /// In seconds: a press is classified only after GESTURE_MIN_TIME, and a release before
    /// FLICK_GESTURE_TIMELIMIT can count as a flick.
    /// </summary>
    internal const float GESTURE_MIN_TIME = 0.05f;
    internal const float FLICK_GESTURE_TIMELIMIT = 0.4f;

    internal bool b_doneMenu;
    public bool b_isMainHall;
    /// <summary>
    /// Static, so the prefab chosen on any building is the one every building spawns.
    /// </summary>
    public static GameObject g_ninja;
    internal GameObject ninjaLayer;

    public GameObject g_ninjaSelectionMenu;
    internal CustomGestureManager cg_manager;

    public GameObject g_prefab_basic;
    public GameObject g_prefab_katana;
    public GameObject g_prefab_tessen;
    public GameObject g_prefab_manriki;
    public GameObject g_prefab_bomber;
    public GameObject g_prefab_fukiya;
    public GameObject g_prefab_shuriken;
    public GameObject g_prefab_elite;

    private BuildingHealth bh_health;

    internal Vector2 v_onDownPos;
    internal Vector2 v_onReleasePos;
    internal Vector2 v_direction;
    internal Vector2 v_currentPos;
    internal float f_gestureTime;
    internal E_GESTURE e_gesture;
    internal E_GESTURE_STATES e_gesture_state;
    /// <summary>
    /// Finger recorded by GetTouchInCollider; GetTouchPosition follows only this touch.
    /// </summary>
    private int fingerID;
    // Use this for initialization
    public virtual void Start()
    {
        bh_health = GetComponentInChildren<BuildingHealth>();
        Initialize();
        // Each building resets the shared selection to Basic when it starts.
        ChangeSpawnNinja(GlobalConfig.NINJA_TYPES.Basic);
        cg_manager = GameObject.FindGameObjectWithTag("CGM").GetComponent<CustomGestureManager>();
        ninjaLayer = GameObject.FindGameObjectWithTag("NinjaLayer");
    }

    public virtual void Update()
    {
        CheckGesture();
        // Spawning needs a flick, a non-zero direction and a building with health left. Each spawn
        // is counted in Wrapper.Instance.ninjasUsed under the current GlobalConfig.GC_Spawn_Type.
        if (e_gesture == E_GESTURE.Flick
            && v_direction != Vector2.zero
            && bh_health.health > 0)
        {
            var ninja = (GameObject)Instantiate(g_ninja, v_onDownPos, Quaternion.identity);
            ninja.GetComponent<Ninja>().FlickedSetDirection(v_direction);
            ninja.transform.parent = ninjaLayer.transform;
            int ninjaIndex = (int)GlobalConfig.GC_Spawn_Type;
            Wrapper.Instance.ninjasUsed[ninjaIndex]++;
        }

        // A release is always reset on the same frame it is handled, so each flick spawns one
        // ninja. A hold is reset once the menu is done, or once the touch is released while
        // cg_manager holds no tk2d object.
        if (e_gesture_state == E_GESTURE_STATES.Release
            || (e_gesture_state == E_GESTURE_STATES.Hold
                && (b_doneMenu
                    || (cg_manager.g_tk2dObject == null
                        && CustomGestureManager.b_touch_released))))
        {
            Initialize();
        }
    }

    internal virtual void Initialize()
    {
        this.v_currentPos = Vector2.zero;
        this.v_onDownPos = Vector2.zero;
        this.v_onReleasePos = Vector2.zero;
        this.v_direction = Vector2.zero;
        this.e_gesture = E_GESTURE.Invalid;
        this.e_gesture_state = E_GESTURE_STATES.Start;
        // Resetting also hides the selection menu and marks it done.
        this.g_ninjaSelectionMenu.SetActive(false);
        this.b_doneMenu = true;
    }

    public virtual Vector2 GetTouchPosition()
    {
        Vector2 pos = Vector2.zero;
        // With touches present, the result stays zero unless the finger recorded at press time is
        // still down; with no touches, the mouse position is used.
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.touches[i].fingerId == fingerID)
                {
                    pos = Input.touches[i].position;
                }
            }
        }
        else
        {
            pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        return pos;
    }

    /// <summary>
    ///     Take the touch variables duration and magnitude
    /// </summary>
    public virtual void CheckGesture()
    {
        // Gestures freeze while the building has no health or the slash timewarp runs.
        if (bh_health.health > 0
            && SpecialEffectsManager.Instance.b_doneSlashTimewarp)
        {
            this.v_currentPos = GetTouchPosition();
            // Check current gesture state, if not in a valid state, then abort.
            if (this.e_gesture_state > 0)
            {
                switch (this.e_gesture_state)
                {
                    case E_GESTURE_STATES.Initial:
                        this.f_gestureTime += Time.deltaTime;
                        // Example: holding 0.5 seconds within 10 units of the press point becomes
                        // Hold. Moving 10 or more units after 0.05 seconds gives Undetermined,
                        // which can still become a flick on an early release.
                        if (this.f_gestureTime > GESTURE_MIN_TIME)
                        {
                            if (Vector2.Distance(this.v_onDownPos, this.v_currentPos) < 10f)
                            {
                                if (this.f_gestureTime > FLICK_GESTURE_TIMELIMIT)
                                {
                                    this.e_gesture = E_GESTURE.Hold;
                                    this.e_gesture_state = E_GESTURE_STATES.Hold;
                                    b_doneMenu = false;
                                }
                            }
                            else
                            {
                                this.e_gesture = E_GESTURE.Undetermined;
                            }
                        }
                        break;
                    case E_GESTURE_STATES.Hold:
                        if (b_isMainHall && !g_ninjaSelectionMenu.activeSelf)
                        {
                            g_ninjaSelectionMenu.SetActive(true);
                        }
                        break;
                    case E_GESTURE_STATES.Release:
                        // A release before the limit that is not a hold yields a normalized
                        // press-to-release direction. A hold goes back to the Hold state, so the
                        // menu stays open.
                        if (e_gesture != E_GESTURE.Hold && this.f_gestureTime < FLICK_GESTURE_TIMELIMIT)
                        {
                            this.e_gesture = E_GESTURE.Flick;
                            this.v_direction = this.v_onReleasePos - this.v_onDownPos;
                            this.v_direction.Normalize();
                        }
                        else if (e_gesture == E_GESTURE.Hold)
                        {
                            e_gesture_state = E_GESTURE_STATES.Hold;
                        }
                        break;
                }
            }
        }
    }

    public virtual void ChangeSpawnNinja(GlobalConfig.NINJA_TYPES GC_NT_Ninja)
    {
        switch (GC_NT_Ninja)
        {
            case GlobalConfig.NINJA_TYPES.Basic:
                g_ninja = g_prefab_basic;
                break;
            case GlobalConfig.NINJA_TYPES.Katana:
                g_ninja = g_prefab_katana;
                break;
            case GlobalConfig.NINJA_TYPES.Tessen:
                g_ninja = g_prefab_tessen;
                break;
            case GlobalConfig.NINJA_TYPES.Manriki:
                g_ninja = g_prefab_manriki;
                break;
            case GlobalConfig.NINJA_TYPES.Bomber:
                g_ninja = g_prefab_bomber;
                break;
            case GlobalConfig.NINJA_TYPES.Fukiya:
                g_ninja = g_prefab_fukiya;
                break;
            case GlobalConfig.NINJA_TYPES.Shuriken:
                g_ninja = g_prefab_shuriken;
                break;
            case GlobalConfig.NINJA_TYPES.Elite:
                g_ninja = g_prefab_elite;
                break;
        }
        // Stored globally so that Update counts spawns under this type; b_doneMenu then lets a
        // held gesture reset.
        GlobalConfig.GC_Spawn_Type = GC_NT_Ninja;
        b_doneMenu = true;
    }

    public virtual void OnDown()
    {
        this.f_gestureTime = 0.0f;
        this.e_gesture_state = E_GESTURE_STATES.Initial;
        this.v_onDownPos = GetTouchInCollider();
    }

    public virtual void OnRelease()
    {
        // A release with no press in progress is ignored; the release point is the last position
        // CheckGesture read.
        if (this.e_gesture_state > 0)
        {
            this.v_onReleasePos = this.v_currentPos;
            this.e_gesture_state = E_GESTURE_STATES.Release;
        }
    }

    public Vector2 GetTouchInCollider()
    {
        Vector2 pos = Vector2.zero;
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                // Casts from the main camera through each touch and takes the first ray that hits
                // this object's own collider, keeping that finger. The press point is the
                // world-space hit point; with no touches it is the mouse position in screen
                // pixels.
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    Debug.Log(hit.collider.gameObject.name);
                    if (hit.collider == collider)
                    {
                        pos = new Vector2(hit.point.x, hit.point.y);
                        fingerID = Input.touches[i].fingerId;
                        break;
                    }
                }

            }
        }
        else
        {
            pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        return pos;
    }
}
