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

    public tk2dSprite AssignWeapon(NinjaType ninjaType)
    {
        tk2dSprite weapon = null;
        switch(ninjaType) {
            case NinjaType.Basic:
                weapon = bokken;
                break;
            case NinjaType.Katana:
                weapon = katana;
                break;
            case NinjaType.Tessen:
                weapon = tessen;
                break;
            case NinjaType.Manriki:
                weapon = shortKatana;
                break;
            case NinjaType.Fukiya:
                weapon = dartGun;
                break;
            case NinjaType.Shuriken:
                weapon = shuriken;
                break;
            case NinjaType.Elite:
                weapon = katana;
                break;
            case NinjaType.Bomber:
                weapon = bomb;
                break;
            case NinjaType.Enemy:
                weapon = katana;
                break;
            case NinjaType.Thief:
                weapon = null;
                break;
            default:
                weapon = katana;
                break;
        }

        return weapon;
    }
}
