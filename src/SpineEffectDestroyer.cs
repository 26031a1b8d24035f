/*
 * Destroys a Spine effect once its animation completes. Optionally, it sends broadcastMethod to
 * the parent once playback passes checkAtPercent of the scaled duration.
 */
using UnityEngine;

public class SpineEffectDestroyer : MonoBehaviour 
{
    private tk2dSpineAnimation spine;
    public float checkAtPercent;
    public string broadcastMethod;
    private float animationLength;
    private float executeMessage;
    private bool b_broadcastSent;

    private void Start() 
    {
        spine = GetComponent<tk2dSpineAnimation>();
        b_broadcastSent = false;
        // A root object has no parent to notify, so the message is marked as already sent.
        if( transform.root == transform )
        {
            b_broadcastSent = true;
        }
    }

    // Update is called once per frame
    private void Update() 
    {
        if( spine.state.Animation != null)
        {
            animationLength = spine.state.Animation.Duration * spine.animationSpeed;
            // checkAtPercent is a fraction: 0.5 with a 2-second duration and speed 1 sends at time
            // 1. Values of 1 or more never send, because of the executeMessage < animationLength
            // test.
            executeMessage = checkAtPercent * animationLength;
            if( spine.state.IsComplete() ) 
            {
                Destroy( gameObject );
            }
            if( executeMessage < animationLength && !broadcastMethod.Equals(string.Empty) && spine.state.Time >= executeMessage && !b_broadcastSent)
            {
                transform.parent.SendMessage(broadcastMethod);
                b_broadcastSent = true;
            }
        }
    }
}
