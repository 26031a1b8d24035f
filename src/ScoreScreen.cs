/*
 * Declares a menu type adding nothing to its MenuBehaviour base.
 */
using UnityEngine;

public class ScoreScreen : MenuBehaviour {





}
