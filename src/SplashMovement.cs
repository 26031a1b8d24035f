/*
 * Moves its object onto target, lands, jumps and leaves for exitTarget, switching Spine clips on
 * collisions. Start plays looping Down and slerps to a point depth units in front of target.
 * Touching target plays Land, and when Land finishes, Update plays Jump once. When Jump ends, the
 * object turns to exitTarget's rotation and slerps there. Touching exitTarget destroys it, and
 * leaving target's collider plays looping Up.
 */
using UnityEngine;

public class SplashMovement : MonoBehaviour
{
	public GameObject target;
	public GameObject exitTarget;
	private float progress;

	public float time = 1f;
	public float exitTime = 1f;

	public float depth = 1f;

	private tk2dSpineAnimation spineAnimation;

	private bool landed = false;

	private string up = "Up";
	private string down = "Down";

	private string land = "Land";
	private string jump = "Jump";

	void Awake()
	{
		spineAnimation = GetComponent<tk2dSpineAnimation>();
	}

	// Use this for initialization
	void Start()
	{
		Play_Down(true);

		// z minus depth; target z 10 with depth 1 gives 9.
		StartCoroutine(MethodLibrary.Instance.coSlerpTransformTo(transform, time, new Vector3(target.transform.localPosition.x,
		                                                                                      target.transform.localPosition.y,
		                                                                                      target.transform.localPosition.z - depth), transform.localScale, 0f));
	}

	// Update is called once per frame
	void Update()
	{
		// landed is set only once the Land clip has finished.
		if (spineAnimation.animationName == land) {
			if (spineAnimation.state.IsComplete()) {
				landed = true;
			}
		}

		if (landed) {
			// Jump is started once; later frames see it playing and wait for it to end.
			if (spineAnimation.animationName != jump) {
				Play_Jump(false);
			}
			else {
				if (spineAnimation.state.IsComplete()) {
					transform.rotation = exitTarget.transform.rotation;
					StartCoroutine(MethodLibrary.Instance.coSlerpTransformTo(transform, exitTime, exitTarget.transform.localPosition, transform.localScale, 0f));
					// Clearing landed starts the exit slerp only once.
					landed = false;
				}
			}
		}
	}

	/// <summary>
	/// Needs physics collisions between this object and the targets.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject == target) {
			Play_Land(false);
		}
		else if (collision.gameObject == exitTarget) {
			Destroy(gameObject);
		}
	}

	void OnCollisionExit(Collision collision)
	{
		if (collision.gameObject == target) {
			Play_Up(true);
		}
	}

	private void Play_Up(bool loop)
	{
		spineAnimation.animationName = up;
		spineAnimation.loop = loop;
	}


	private void Play_Down(bool loop)
	{
		spineAnimation.animationName = down;
		spineAnimation.loop = loop;
	}


	private void Play_Jump(bool loop)
	{
		spineAnimation.animationName = jump;
		spineAnimation.loop = loop;
	}


	private void Play_Land(bool loop)
	{
		spineAnimation.animationName = land;
		spineAnimation.loop = loop;
	}
}
