/*
 * Cycles a Spine animation through jump, up, down and land clips, switching to the next clip every
 * three seconds of frame time.
 */
using UnityEngine;

public class Animations : MonoBehaviour {

    tk2dSpineAnimation animation;

    string up = "Up";
    string down = "Down";
    string land = "Land";
    string jump = "Jump";

    enum AnimationState {
        Jump, Land, Up, Down
    };

    /// <summary>
    /// Starts at Jump, the enum's first value, so the first switch after three seconds plays the
    /// jump clip; each case sets its own clip and then moves the state on, giving Jump, Up, Down,
    /// Land and back to Jump.
    /// </summary>
    AnimationState animationState;

    float progress;

	// Use this for initialization
	void Start () {
        animation = GetComponent<tk2dSpineAnimation>();
	}
	
	// Update is called once per frame
	void Update () {
        progress += Time.deltaTime;
        if (progress > 3f) {
            progress = 0;
            switch (animationState) {
                case AnimationState.Land:
                    animation.animationName = land;
                    animationState = AnimationState.Jump;
                    break;
                case AnimationState.Jump:
                    animation.animationName = jump;
                    animationState = AnimationState.Up;
                    break;
                case AnimationState.Up:
                    animation.animationName = up;
                    animationState = AnimationState.Down;
                    break;
                case AnimationState.Down:
                    animation.animationName = down;
                    animationState = AnimationState.Land;
                    break;
                default:

                    break;
            }
        }
	}
}
