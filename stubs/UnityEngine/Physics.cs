// Stand-in for the engine's physics, flattened to the 2D game: box colliders are rectangles in x/y,
// rays go straight into the screen, and each fixed step reports pairs that start or stop overlapping.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		/// <summary>
		/// The direction is stored as given, unlike Unity, which normalizes it.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public class Collider : Component
	{
		[SerializeField] bool isEnabled = true;
		public bool isTrigger;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		internal virtual bool Contains(float x, float y) { return false; }
		internal virtual Rect Area() { return new Rect(); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		internal override Rect Area()
		{
			Vector3 scale = transform.lossyScale;
			Vector3 middle = transform.position + Vector3.Scale(scale, center);
			float w = System.Math.Abs(size.x * scale.x), h = System.Math.Abs(size.y * scale.y);
			return new Rect(middle.x - w / 2, middle.y - h / 2, w, h);
		}

		internal override bool Contains(float x, float y)
		{
			Rect r = Area();
			return x >= r.x && x <= r.x + r.width && y >= r.y && y <= r.y + r.height;
		}
	}

	public static class Physics
	{
		const int IgnoreRaycastLayer = 2;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { touching.Clear(); }

		static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled && !c.destroyed) list.Add((Collider)c);
			return list;
		}

		static bool Overlap(Rect a, Rect b)
		{
			return a.x <= b.x + b.width && b.x <= a.x + a.width && a.y <= b.y + b.height && b.y <= a.y + a.height;
		}

		static bool Related(Transform a, Transform b)
		{
			for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
			for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
			return false;
		}

		static void Tell(GameObject target, string message, object argument)
		{
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Send((MonoBehaviour)c, message, argument);
		}

		/// <summary>One fixed step: OnCollisionEnter / OnCollisionExit, or OnTriggerEnter when either is a trigger.</summary>
		internal static void Step()
		{
			List<Collider> live = Live();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if (!Related(a.transform, b.transform) && Overlap(a.Area(), b.Area())) now.Add((a, b));
				}
			foreach (var pair in now)
			{
				if (touching.Contains(pair)) continue;
				Collider a = pair.Item1, b = pair.Item2;
				if (!a || !b) continue;
				if (a.isTrigger || b.isTrigger)
				{
					Tell(a.gameObject, "OnTriggerEnter", b);
					if (a && b) Tell(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Tell(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
					if (a && b) Tell(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
				}
			}
			foreach (var pair in touching)
			{
				Collider a = pair.Item1, b = pair.Item2;
				// Trigger pairs that part get no OnTriggerExit here, unlike Unity, which sends one
				// when they stop overlapping.
				if (now.Contains(pair) || !a || !b || a.isTrigger || b.isTrigger) continue;
				Tell(a.gameObject, "OnCollisionExit", new Collision { gameObject = b.gameObject, collider = b });
				Tell(b.gameObject, "OnCollisionExit", new Collision { gameObject = a.gameObject, collider = a });
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>
		/// The distance and the ray's direction are ignored: every collider whose rectangle holds
		/// the ray's x/y counts, sorted by rising z, while Unity stops at the distance along the
		/// direction and gives the hits in no set order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return Hits(ray, ~(1 << IgnoreRaycastLayer)); }

		static RaycastHit[] Hits(Ray ray, int mask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Live())
				if ((mask & (1 << c.gameObject.layer)) != 0 && c.Contains(ray.origin.x, ray.origin.y))
					hits.Add(new RaycastHit { collider = c, point = new Vector3(ray.origin.x, ray.origin.y, c.transform.position.z) });
			hits.Sort((a, b) => a.point.z.CompareTo(b.point.z));
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.MaxValue, ~(1 << IgnoreRaycastLayer)); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			RaycastHit[] hits = Hits(ray, layerMask);
			hit = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		/// <summary>
		/// Distance is taken in x/y only, from the point to the collider's rectangle, with z
		/// ignored, where Unity measures in 3D against the collider's real shape.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Live())
			{
				Rect r = c.Area();
				float nx = Mathf.Clamp(position.x, r.x, r.x + r.width), ny = Mathf.Clamp(position.y, r.y, r.y + r.height);
				if (new Vector2(position.x - nx, position.y - ny).magnitude <= radius) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
