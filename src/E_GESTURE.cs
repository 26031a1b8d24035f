using UnityEngine;

public enum E_GESTURE {Invalid, Flick, Hold, Undetermined};

// Start must stay 0: the gesture code tests e_gesture_state > 0.
public enum E_GESTURE_STATES {Start, Initial, Hold, Release};
