/*
 * Keeps a separate bandana sprite on this object's position and rotation and, each time a clip
 * completes, plays a random clip named clipStart plus a number. Enemy bandanas are paused until
 * the slash timewarp is done.
 */
using UnityEngine;

public class BanadanaAnimator : MonoBehaviour {

    public GameObject bandana;
    internal tk2dSpriteAnimator animator;
    internal bool isEnemy;
    public string clipStart = "NOPE";

    private int bandanaAnimations = 3;

    public virtual void Awake()
    {
        animator = bandana.GetComponent<tk2dSpriteAnimator>();
    }

    public virtual void Update()
    {
        if (isEnemy)
        {
            if (!SpecialEffectsManager.Instance.b_doneSlashTimewarp)
            {
                animator.Pause();
            }
            else
            {
                animator.Resume();
            }
        }
        
        FixPosition();
        // The completion handler is reassigned every frame rather than once.
        animator.AnimationCompleted = PlayClips;
    }

    public void FixPosition()
    {
        bandana.transform.position = transform.position;
        bandana.transform.rotation = transform.rotation;
    }

    public void PlayClips(tk2dSpriteAnimator ani, tk2dSpriteAnimationClip clip)
    {
        // The integer upper bound is exclusive, so with 3 animations value is 1, 2 or 3.
        int value = Random.Range(1, bandanaAnimations + 1);
        animator.Play(clipStart + value);
    }
}
