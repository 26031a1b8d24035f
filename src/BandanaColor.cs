/*
 * Creates its own bandana from a prefab as a child, then chooses the clip name prefix from the
 * ninja type on the SpawnNinjaSpine two levels up and starts the first clip. Enemy ninjas take a
 * season prefix from the current level held by the object tagged Global Wrapper, and are flagged
 * so the base class pauses them during the timewarp.
 */
using UnityEngine;

public class BandanaColor : BanadanaAnimator {

    public GameObject bandanaPrefab;
	// Use this for initialization
	void Awake () {
        // The bandana must exist before base.Awake reads its tk2dSpriteAnimator.
        bandana = (GameObject)Instantiate(bandanaPrefab, transform.position, transform.rotation);
        bandana.transform.parent = this.transform;
        base.Awake();
	}



    void Start()
    {
        GetNinjaType();
    }

    internal void GetNinjaType()
    {
        // Requires a parent and grandparent, and the grandparent must carry SpawnNinjaSpine.
        GlobalConfig.NINJA_TYPES type = transform.parent.parent.GetComponent<SpawnNinjaSpine>().ninjaType;
        // A type not listed here keeps the current clipStart.
        switch (type)
        {
            case GlobalConfig.NINJA_TYPES.Basic:
                clipStart = "B";
                break;
            case GlobalConfig.NINJA_TYPES.Bomber:
                clipStart = "BO";
                break;
            case GlobalConfig.NINJA_TYPES.Katana:
                clipStart = "K";
                break;
            case GlobalConfig.NINJA_TYPES.Tessen:
                clipStart = "T";
                break;
            case GlobalConfig.NINJA_TYPES.Manriki:
                clipStart = "M";
                break;
            case GlobalConfig.NINJA_TYPES.Fukiya:
                clipStart = "F";
                break;
            case GlobalConfig.NINJA_TYPES.Shuriken:
                clipStart = "S";
                break;
            case GlobalConfig.NINJA_TYPES.Elite:
                clipStart = "E";
                break;
            case GlobalConfig.NINJA_TYPES.Thief:
                clipStart = "TH";
                break;
            case GlobalConfig.NINJA_TYPES.Enemy:
                int level = GameObject.FindGameObjectWithTag("Global Wrapper").GetComponent<Wrapper>().CurrentLevel;
                isEnemy = true;
                switch(level) {
                    case (int)Level.Summer:
                        clipStart = "E_SU";
                        break;
                    case (int)Level.Spring:
                        clipStart = "E_SP";
                        break;
                    case (int)Level.Fall:
                        clipStart = "E_F";
                        break;
                    case (int)Level.Winter:
                        clipStart = "E_W";
                        break;
                    // Any level outside the four seasons gets a fallback prefix.
                    default:
                        clipStart = "CHANGE";
                        break;
                }
                break;
        }
        // Starts a clip at once instead of waiting for a completion event; a Katana ninja plays
        // one of K1, K2 or K3.
        PlayClips(animator, animator.CurrentClip);
    }
}
