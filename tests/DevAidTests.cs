using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The developer aids: each does what its code says.</summary>
public class DevAidTests
{
	/// <summary>
	/// made is read only after Host.Build returns, so this relies on Build running the action
	/// before it returns; otherwise it would return null.
	/// </summary>
	static T Live<T>(string name, float x = 0, float y = 0) where T : Component
	{
		T made = null;
		Host.Build(() => made = Make.Add<T>(name, null, x, y));
		return made;
	}

	/// <summary>
	/// Every test starts here so that no object from an earlier test is left behind in the shared
	/// world.
	/// </summary>
	static void Fresh()
	{
		Scenes.Restart();
		Host.Build(() => Scenes.Camera());
	}

	[Fact]
	public void FrameRateClickedCollidersAndArrowKeys()
	{
		Fresh();
		tk2dTextMesh fps = null;
		Host.Build(() => { fps = Make.Text("FPS"); fps.gameObject.AddComponent<FPS>(); });
		Live<FindColliders>("FindColliders");
		Make.Box(Make.Obj("Target", null, 100, 100), 50, 50);
		Look look = Live<Look>("Look", 10, 10);
		Host.Run(0.5f);
		// The text is expected to read about 50, with two either way allowed.
		Assert.InRange(int.Parse(fps.text), 48, 52);

		Host.PointerDown(new Vector2(110, 90));
		Host.Step();
		Host.PointerUp();
		// A press near the Target at (100, 100) is expected to log that object's name.
		Assert.Contains("Target", Host.Log);

		// Both passes expect the same 18-unit move in x and y although the second uses half-length
		// frames, so the move has to follow elapsed time and not the number of frames.
		foreach (float frame in new[] { Host.Frame, Host.Frame / 2 })
		{
			Vector3 from = look.transform.position;
			Host.Key(KeyCode.UpArrow, true);
			Host.Key(KeyCode.RightArrow, true);
			for (float t = 0; t < 0.059f; t += frame) Host.Step(frame);
			Host.Key(KeyCode.UpArrow, false);
			Host.Key(KeyCode.RightArrow, false);
			Host.Step();
			Assert.Equal(18, look.transform.position.x - from.x, 3);
			Assert.Equal(18, look.transform.position.y - from.y, 3);
		}
	}

	[Fact]
	public void SpinPulsePlacementDetachAndParentFinder()
	{
		Fresh();
		Spin spin = Live<Spin>("Spin");
		Pulse pulse = Live<Pulse>("Pulse");
		Placement placed = null;
		Detach detach = null;
		ParentFinder kept = null, orphan = null;
		Host.Build(() =>
		{
			GameObject parent = Make.Obj("Parent", null, 100, 0);
			placed = Make.Add<Placement>("Placed", parent);
			placed.position = new Vector3(5, 6, 0);
			placed.local = true;
			detach = Make.Add<Detach>("Detach", parent, 10, 0);
			kept = Make.Add<ParentFinder>("Kept", parent);
			orphan = Make.Add<ParentFinder>("Orphan");
		});
		Host.Run(0.06f);
		// A 30-degree turn over a 0.06 s run works out to 500 degrees a second.
		Assert.Equal(30, spin.transform.eulerAngles.z, 1);
		// The local offset (5, 6, 0) under the parent at (100, 0, 0) gives the world point (105,
		// 6, 0).
		Assert.Equal(new Vector3(105, 6, 0), placed.transform.position);
		// An object with no parent is expected to be gone, while the one with a parent stays.
		Assert.False(orphan);
		Assert.True(kept);
		detach.DetachMe();
		Assert.Null(detach.transform.parent);
		// Detaching keeps the world point: local (10, 0) under the parent at (100, 0) stays at
		// (110, 0, 0).
		Assert.Equal(new Vector3(110, 0, 0), detach.transform.position);
		Assert.False(detach.enabled);

		float smallest = 1;
		for (int i = 0; i < 160; i++) { Host.Step(); smallest = System.Math.Min(smallest, pulse.transform.localScale.x); }
		Assert.Equal(0.9f, smallest, 3);
		Host.Run(2.9f);
		Assert.InRange(pulse.transform.localScale.x, 0.99f, 1f);
		pulse.gameObject.SetActive(false);
		Host.Step();
		// The object is turned off for one step and then on again; after a second the scale should
		// be partway down again, so reactivation has to start a new pulse.
		pulse.gameObject.SetActive(true);
		Host.Run(1);
		Assert.InRange(pulse.transform.localScale.x, 0.9f, 0.98f);
	}

	class Receiver : MonoBehaviour
	{
		public int vanished;
		/// <summary>
		/// It is private and found only by name when the Vanish message is sent; the count shows
		/// how many were received.
		/// </summary>
		void Vanish() { vanished++; }
	}

	[Fact]
	public void EffectsSendTheirMessageAndRemoveThemselvesWhenTheirAnimationEnds()
	{
		Fresh();
		Receiver receiver = null;
		SpineEffectDestroyer spine = null;
		tk2dAnimationEffectDestroyer sprite = null;
		Host.Build(() =>
		{
			receiver = Make.Add<Receiver>("Ninja");
			GameObject effect = Make.Obj("Vanish", receiver.gameObject);
			effect.AddComponent<tk2dSpineAnimation>().animationName = "Vanish";
			spine = effect.AddComponent<SpineEffectDestroyer>();
			spine.checkAtPercent = 0.5f;
			spine.broadcastMethod = "Vanish";
			GameObject smoke = Make.Obj("Smoke", receiver.gameObject);
			smoke.AddComponent<tk2dSpriteAnimator>().playAutomatically = true;
			sprite = smoke.AddComponent<tk2dAnimationEffectDestroyer>();
			sprite.broadcastMethod = "Vanish";
			sprite.frameToCheck = 4;
		});
		Host.Run(0.2f);
		Assert.Equal(0, receiver.vanished);
		Host.Run(0.15f);
		// Both effects are expected to have sent Vanish once each between 0.2 s and 0.35 s, and
		// still to exist at that point.
		Assert.Equal(2, receiver.vanished);
		Assert.True(spine && sprite);
		Host.Run(0.25f);
		// By 0.6 s both effects should have removed themselves, with no second message sent.
		Assert.False(spine);
		Assert.False(sprite);
		Assert.Equal(2, receiver.vanished);
	}

	[Fact]
	public void ProfiledSectionsBoneMarkersAnimationsAndCollection()
	{
		Fresh();
		USTest us = Live<USTest>("USTest");
		Live<TestUnityScript>("TestUnityScript");
		Live<GarbageCollection>("GarbageCollection");
		tk2dSpineSkeleton skeleton = null;
		Animations animations = null;
		Host.Build(() =>
		{
			GameObject rig = Make.Obj("Rig", null, 100, 200);
			rig.transform.localScale = new Vector3(2, 2, 1);
			skeleton = rig.AddComponent<tk2dSpineSkeleton>();
			skeleton.boneNames.Add("hand");
			rig.AddComponent<tk2dSpineAnimation>();
			rig.AddComponent<FindBones>().arrowPrefab = Host.Prefab("Marker");
			animations = rig.AddComponent<Animations>();
		});
		// The rig sits at (100, 200) with scale 2, so a bone x of 10 is expected to put the hand
		// at 100 + 2 × 10 = 120.
		skeleton.skeleton.FindBone("hand").WorldX = 10;
		// The generation 2 count is read before running, so the later check shows that at least
		// one full collection happened.
		int collections = System.GC.CollectionCount(2);
		Host.Run(0.1f);
		Assert.Contains(Host.Log, l => l.StartsWith("Benchy Rotation test: "));
		Assert.Contains(Host.Log, l => l.StartsWith("Benchy (frame): "));
		Assert.Equal(0.5f, us.transform.eulerAngles.y, 2);
		Assert.Equal(10, us.transform.position.z, 1);
		Assert.Equal(new Vector3(120, 200, 0), Enumerable.Range(0, skeleton.transform.childCount).Select(skeleton.transform.GetChild).Single(t => t.name == "hand").position);
		Assert.Equal(new Vector3(120, 200, -5), GameObject.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Single(t => t.name == "Marker(Clone)" && t.position.x == 120).position);

		Host.Run(3);
		Assert.Equal("Jump", skeleton.GetComponent<tk2dSpineAnimation>().animationName);
		Host.Run(3);
		Assert.Equal("Up", skeleton.GetComponent<tk2dSpineAnimation>().animationName);
		Assert.True(System.GC.CollectionCount(2) > collections);
	}
}
