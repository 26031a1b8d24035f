/*
 * Mirrors a Spine skeleton's bones with empty child GameObjects and puts an arrowPrefab copy on
 * each bone. On the first Update with a skeleton, it builds one object and one arrow per bone.
 * From then on, every frame maps each bone's world position and rotation through this transform,
 * and Draw copies the result onto the arrows.
 */
using UnityEngine;
using Spine;

public class FindBones : MonoBehaviour 
{
	private tk2dSpineSkeleton skeleton;
	private GameObject[] bones;
	private GameObject[] arrow;
	public GameObject arrowPrefab;
	/// <summary>
	/// Set once the bone objects and arrows exist, so they are built only once.
	/// </summary>
	bool f;

	// Use this for initialization
	void Start () 
	{
		skeleton = GetComponent<tk2dSpineSkeleton>();
	}



	// Update is called once per frame
	void Update () 
	{
		if (skeleton != null) 
		{
			if (!f)
			{
				// Bone objects are named after the Spine bone at the same index, so index i
				// matches in both lists.
				bones = new GameObject[skeleton.skeleton.Bones.Count];
				for (int i = 0; i < skeleton.skeleton.Bones.Count; i++)
				{
					bones[i] = new GameObject();
					bones[i].transform.parent = transform;
					bones[i].transform.localPosition = Vector3.zero;
					bones[i].transform.localScale = Vector3.one;
					bones[i].name = skeleton.skeleton.Bones[i].Data.Name;
				}
				arrow = new GameObject[bones.Length];
				for (int i = 0; i < bones.Length; i++) 
				{
					arrow[i] = (GameObject)Instantiate(arrowPrefab, Vector3.zero, Quaternion.identity);
				}
				// True right after the build, so setup runs on a single frame.
				if (bones.Length >= skeleton.skeleton.Bones.Count)
				{
					f = true;
				}
			}
		}

		if (f) 
		{
			for (int i = 0; i < skeleton.skeleton.Bones.Count; i++) 
			{
				
				Bone bone = skeleton.skeleton.Bones[i];
				// Position uses only this transform's scale and position. For example, bone WorldX
				// 10, scale x 2 and position x 5 give x 25.
				bones[i].transform.position = new Vector3(((bone.WorldX) * transform.localScale.x + transform.position.x), ((bone.WorldY) * transform.localScale.y + transform.position.y), 0f);
				Quaternion rot = Quaternion.identity;
				// The bone's world rotation is offset by this object's z rotation.
				rot.eulerAngles = new Vector3(0f, 0f, bone.WorldRotation + transform.rotation.eulerAngles.z);
				bones[i].transform.rotation = rot;
				
			}
			Draw();
		}
	}

	void Draw()
	{
		for(int i = 0; i < bones.Length; i++)
		{
			// Arrows take the bone's x and y but sit at a fixed z of -5.
			arrow[i].transform.position = new Vector3(bones[i].transform.position.x, bones[i].transform.position.y, -5f);
			arrow[i].transform.rotation = bones[i].transform.rotation;
		}
	}
}
