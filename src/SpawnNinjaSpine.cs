/*
 * Creates the Spine ninja as a child and gives it the weapon for ninjaType. Each frame it keeps
 * the child unrotated and instead turns the skeleton's root bone to this object's z angle plus 90
 * degrees.
 */
using UnityEngine;

public class SpawnNinjaSpine : MonoBehaviour {

    public GameObject ninjaSpine;
    GameObject other;

    public GlobalConfig.NINJA_TYPES ninjaType;

    private tk2dSpineSkeleton skeleton;

    private float rotationOffset = 90f;

    void Awake() {
        other = (GameObject)Instantiate(ninjaSpine, transform.position, Quaternion.identity);
        other.transform.parent = transform;
        other.GetComponent<Weapon>().SpawnWeapon(ninjaType);
    }

	// Use this for initialization
	void Start () {
        skeleton = other.GetComponent<tk2dSpineSkeleton>();
	}

	// Update is called once per frame
	void Update () {
        // Nothing is applied while the skeleton is still null.
        if (skeleton.skeleton != null) {
            other.transform.rotation = Quaternion.identity;
            skeleton.skeleton.RootBone.Rotation = transform.rotation.eulerAngles.z + rotationOffset;
        }
	}
}
