// Stand-in for the skeletal animation runtime: animations of a plain default length (the art is
// missing), their playing state, and skeletons of named bones.
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		/// <summary>Length of every animation while its art is missing.</summary>
		public const float DefaultDuration = 0.5f;
		public string Name { get; private set; }
		public float Duration { get; private set; }
		public Animation(string name) { Name = name; Duration = DefaultDuration; }
	}

	public class AnimationState
	{
		public Animation Animation { get; private set; }
		public float Time { get; private set; }
		public bool Loop { get; set; }

		public void SetAnimation(Animation animation, bool loop)
		{
			Animation = animation;
			Loop = loop;
			Time = 0;
		}

		public void Update(float delta) { if (Animation != null) Time += delta; }

		/// <summary>A looping animation never completes; another once its duration has passed.</summary>
		public bool IsComplete() { return Animation == null || (!Loop && Time >= Animation.Duration); }
	}

	public class BoneData
	{
		public string Name { get; private set; }
		public BoneData(string name) { Name = name; }
	}

	public class Bone
	{
		public BoneData Data { get; private set; }
		public float WorldX, WorldY, WorldRotation, Rotation, ScaleX = 1;
		public Bone(BoneData data) { Data = data; }
	}

	public class Skeleton
	{
		public List<Bone> Bones { get; private set; }
		public Skeleton(IEnumerable<string> boneNames)
		{
			Bones = new List<Bone>();
			foreach (string name in boneNames) Bones.Add(new Bone(new BoneData(name)));
		}
		public Bone RootBone { get { return Bones.Count > 0 ? Bones[0] : null; } }
		public Bone FindBone(string boneName)
		{
			foreach (Bone b in Bones) if (b.Data.Name == boneName) return b;
			return null;
		}
	}
}
