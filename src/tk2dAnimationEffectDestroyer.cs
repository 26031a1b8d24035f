/*
 * Destroys the object as soon as its tk2dSpriteAnimator stops playing. Once the animation reaches
 * frameToCheck, it sends broadcastMethod to the root object a single time.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dSpriteAnimator))]
public class tk2dAnimationEffectDestroyer : MonoBehaviour 
{
    public string broadcastMethod;
    /// <summary>
    /// The default of -1 turns the message off.
    /// </summary>
    public int frameToCheck = -1;
    private tk2dSpriteAnimator handle;
    private bool b_broadcastSent;

    private void Start() 
    {
        handle = GetComponent<tk2dSpriteAnimator>();
        b_broadcastSent = false;
        if( transform.root == transform )
        {
            // A root object would only message itself, so it is marked as already sent.
            b_broadcastSent = true;
        }
    }

    // Update is called once per frame
    private void Update() 
    {
        if( handle.Playing == false ) 
        {
            Destroy( gameObject );
        }
        if (frameToCheck > -1 && !broadcastMethod.Equals(string.Empty) && handle.CurrentFrame >= frameToCheck && !b_broadcastSent)
        {
            transform.root.SendMessage(broadcastMethod);
            b_broadcastSent = true;
        }
    }
}
