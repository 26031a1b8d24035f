/*
 * Three gesture phases: Down, Hold and Up.
 */
using UnityEngine;

public enum GestureState {Down, Hold, Up};
