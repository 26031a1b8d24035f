/*
 * Keeps a weapon sprite on the prop bone of this object's Spine skeleton. Awake disables the
 * component, so Update does nothing until SpawnWeapon enables it. SpawnWeapon asks the tagged
 * Armory for the sprite and creates it off screen as a child, and Update then copies the bone's
 * position, scale and rotation onto it each frame.
 */
using UnityEngine;
using Spine;

public class Weapon : MonoBehaviour {

    string prop = "prop";

    GlobalConfig.NINJA_TYPES ninjaType;

    internal GlobalConfig.NINJA_TYPES NinjaType {
        get { return ninjaType; }
        set { ninjaType = value; }
    }

    tk2dSprite weapon;
    Bone bone;

    float weaponDepth;
    public float depthOffset = 0.1f;

    float weaponScale = 5f;

	// Use this for initialization
	void Awake () {
        enabled = false;
        weaponDepth = GlobalConfig.GC_Ninja_PosZ + depthOffset;
	}

    public void SpawnWeapon(GlobalConfig.NINJA_TYPES ninjaType) {
        enabled = true;

        this.ninjaType = ninjaType;

        Armory a = GameObject.FindGameObjectWithTag("Armory").GetComponent<Armory>();

        try {
            // Any exception here is swallowed and leaves weapon null, so Update does not move a
            // sprite.
            weapon = (tk2dSprite)Instantiate(a.AssignWeapon(ninjaType), new Vector3(-200, -200, -100), Quaternion.identity);
            weapon.gameObject.transform.parent = this.transform;
        }
        catch {

        }
    }

    public void SpawnWeapon(GlobalConfig.NINJA_TYPES ninjaType, float depth) {
        SpawnWeapon(ninjaType);
        this.weaponDepth = depth;
    }

	// Update is called once per frame
	void Update () {
        if (bone == null) {
            bone = gameObject.GetComponent<tk2dSpineSkeleton>().skeleton.FindBone(prop);
        }
        if (weapon != null && bone != null) {
            // Bone coordinates are scaled by this object's local scale and offset by its position:
            // a bone x of 2 with scale 0.5 and position x 10 gives 11.
            weapon.transform.position = new Vector3(bone.WorldX * transform.localScale.x + transform.position.x, bone.WorldY * transform.localScale.y + transform.position.y, weaponDepth);
            weapon.transform.localScale = new Vector3(weaponScale * bone.ScaleX, weaponScale, 1);
            weapon.transform.rotation = Quaternion.Euler(new Vector3(0, 0, bone.WorldRotation + transform.rotation.eulerAngles.z));
        }
	}
}
