/*
 * Maps a ninja type to the weapon sprite it carries. AssignWeapon returns one of the sprite fields
 * set on the component, so any field left unassigned comes back as null.
 */
using UnityEngine;

public class Armory : MonoBehaviour {

    public tk2dSprite bokken;
    public tk2dSprite katana;
    public tk2dSprite shortKatana;
    public tk2dSprite dartGun;
    public tk2dSprite shuriken;
    public tk2dSprite tessen;
    public tk2dSprite bomb;



    // Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Katana, Elite, Enemy and any type not listed all share the katana sprite, and Manriki gets
    /// shortKatana. Thief gets null, so callers must cope with a ninja that has no weapon.
    /// </summary>
    public tk2dSprite AssignWeapon(GlobalConfig.NINJA_TYPES ninjaType)
    {
        tk2dSprite weapon = null;
        switch(ninjaType) {
            case GlobalConfig.NINJA_TYPES.Basic:
                weapon = bokken;
                break;
            case GlobalConfig.NINJA_TYPES.Katana:
                weapon = katana;
                break;
            case GlobalConfig.NINJA_TYPES.Tessen:
                weapon = tessen;
                break;
            case GlobalConfig.NINJA_TYPES.Manriki:
                weapon = shortKatana;
                break;
            case GlobalConfig.NINJA_TYPES.Fukiya:
                weapon = dartGun;
                break;
            case GlobalConfig.NINJA_TYPES.Shuriken:
                weapon = shuriken;
                break;
            case GlobalConfig.NINJA_TYPES.Elite:
                weapon = katana;
                break;
            case GlobalConfig.NINJA_TYPES.Bomber:
                weapon = bomb;
                break;
            case GlobalConfig.NINJA_TYPES.Enemy:
                weapon = katana;
                break;
            case GlobalConfig.NINJA_TYPES.Thief:
                weapon = null;
                break;
            default:
                weapon = katana;
                break;
        }

        return weapon;
    }
}
