/*
 * Drives the tk2dSpineAnimation on the same object through Play_ methods that set its clip name
 * and loop flag, and publishes itself through a static Instance property. Each frame it looks the
 * component up again if it is still missing. For enemy ninjas it also keeps the animation stopped
 * until the slash timewarp has finished, unless tutorial is set. The Play_ methods do nothing
 * while the component has not been found.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

    internal tk2dSpineAnimation animation;
    private GlobalConfig.NINJA_TYPES type;

    public bool tutorial;

    /// <summary>
    /// Each Awake overwrites this, so with several controllers Instance is whichever one woke last.
    /// </summary>
    private static AnimationController instance;
    public static AnimationController Instance { get { return instance; } }

    /// <summary>
    /// These strings are assigned to animationName as they stand, so they must match animation
    /// names in the Spine data.
    /// </summary>
    private string walk = "Walk";
    private string attack = "Swipe";
    private string doubleAttack = "KatanaSwipe";
    private string blow = "Blow";
    private string toss = "Throw";
    private string blowWalk = "WalkBlowDart";
    private string shurikenWalk = "WalkShuriken";
    private string lootWalk = "WalkLoot";

	void Awake () {
        instance = this;
        animation = FindAnimation();
	}

    void Start()
    {
        // Requires a Weapon on the same object; the type is read once here and not refreshed
        // later.
        type = GetComponent<Weapon>().NinjaType;
    }

    void Update()
    {
        if (animation == null)
        {
            animation = FindAnimation();
        }

        // Only enemies are frozen: stop is held true while tutorial is false and the timewarp is
        // unfinished, and cleared once either changes; the checks avoid rewriting the flag every
        // frame.
        if(type == GlobalConfig.NINJA_TYPES.Enemy) {
            if ( !tutorial && !SpecialEffectsManager.Instance.b_doneSlashTimewarp)
            {
                if(!animation.stop)
                    animation.stop = true;
            }
            else
            {
                if(animation.stop) 
                    animation.stop = false;
            }
        }
    }

    public Spine.Animation CurrentAnimation() {
        // Unlike the Play_ methods, this does not guard against a missing component.
        return animation.state.Animation;
    }

    private tk2dSpineAnimation FindAnimation() {
        return GetComponent<tk2dSpineAnimation>();
    }

    /// <summary>
    /// Each Play_ method only assigns the clip name and loop flag, and silently skips when the
    /// component is still null.
    /// </summary>
    public void Play_Walk(bool loop) {
        if(animation != null) {
            animation.animationName = walk;
            animation.loop = loop;
        }
    }

    public void Play_Attack(bool loop) {
        if(animation != null) {
            animation.animationName = attack;
            animation.loop = loop;
        }
    }

    public void Play_DoubleAttack(bool loop)
    {
        if (animation != null)
        {
            animation.animationName = doubleAttack;
            animation.loop = loop;
        }
    }

    public void Play_Blow(bool loop)
    {
        if (animation != null)
        {
            animation.animationName = blow;
            animation.loop = loop;
        }
    }

    public void Play_Throw(bool loop)
    {
        if (animation != null)
        {
            animation.animationName = toss;
            animation.loop = loop;
        }
    }

    public void Play_BlowDartWalk(bool loop)
    {
        if (animation != null)
        {
            animation.animationName = blowWalk;
            animation.loop = loop;
        }
    }

    public void Play_ShurikenWalk(bool loop)
    {
        if (animation != null)
        {
            animation.animationName = shurikenWalk;
            animation.loop = loop;
        }
    }

    public void Play_LootWalk(bool loop)
    {
        if (animation != null)
        {
            animation.animationName = lootWalk;
            animation.loop = loop;
        }
    }
}
