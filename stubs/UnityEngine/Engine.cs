// Stand-in for the engine's player loop: script messages, object copies, destruction, coroutines and
// the frame order (Start, FixedUpdate, physics, Update, coroutines, end of frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every live object, a queue of pending destroys and the running coroutines in shared
	/// static lists, and drives them one Step at a time: Start for newly live scripts, then
	/// FixedUpdate, physics, Update and resumed coroutines, and finally, in EndOfFrame, the queued
	/// destroys and any pending level. Sync sends Awake, OnEnable and OnDisable, and the building
	/// counter holds it back while Build or Clone put together a whole tree.
	/// </summary>
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool makingPrefab;
		internal static int building;
		internal static int frame;
		internal static bool inFrame;
		internal static string pendingLevel;

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>The object and all below it, parents first.</summary>
		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Stack<Transform> stack = new Stack<Transform>();
			stack.Push(root.transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				list.Add(t.gameObject);
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
			return list;
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Declared))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract) { found = m; break; }
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a script's message; an exception is logged and play goes on.</summary>
		internal static bool Send(MonoBehaviour target, string name, object argument = null)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { argument } : null);
				if (result is IEnumerator) StartCoroutine(target, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			return true;
		}

		/// <summary>Brings each script below root in line with its object's state: Awake once when its
		/// object is first live, OnEnable / OnDisable as it goes live or not.</summary>
		internal static void Sync(GameObject root)
		{
			if (building > 0 || root == null || root.isPrefab) return;
			foreach (GameObject go in Tree(root))
			{
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null || c.destroyed) continue;
					bool active = go.activeInHierarchy;
					if (active && !b.awoken)
					{
						b.awoken = true;
						if (b is MonoBehaviour) Send((MonoBehaviour)b, "Awake");
						active = go.activeInHierarchy;
					}
					bool want = active && b.enabled && !b.destroyed;
					if (want != b.live)
					{
						b.live = want;
						if (b is MonoBehaviour) Send((MonoBehaviour)b, want ? "OnEnable" : "OnDisable");
					}
					if (!go.activeInHierarchy && b is MonoBehaviour) StopCoroutines((MonoBehaviour)b, null);
				}
			}
		}

		/// <summary>Runs build with wake-ups held back, then wakes what it made, as a scene load does.</summary>
		internal static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Sync(go);
		}

		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = null;
			bool wasMaking = makingPrefab;
			makingPrefab = false;
			building++;
			try
			{
				List<GameObject> tree = Tree(source);
				foreach (GameObject go in tree)
				{
					GameObject made = new GameObject(go.name);
					made.tag = go.tag;
					made.layer = go.layer;
					made.SetActive(go.activeSelf);
					map[go] = made;
					map[go.transform] = made.transform;
					foreach (Component c in go.components)
					{
						if (c is Transform || c.destroyed) continue;
						Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
						cc.gameObject = made;
						made.components.Add(cc);
						map[c] = cc;
					}
				}
				foreach (GameObject go in tree)
				{
					GameObject made = (GameObject)map[go];
					Transform t = made.transform;
					if (go != source)
					{
						t.parentTransform = (Transform)map[go.transform.parentTransform];
						t.parentTransform.children.Add(t);
					}
					t.localPos = go.transform.localPos;
					t.localRot = go.transform.localRot;
					t.localScl = go.transform.localScl;
					foreach (Component c in go.components)
						if (!(c is Transform) && !c.destroyed) CopyFields(c, map[c], c.GetType(), map);
				}
				copy = (GameObject)map[source];
				copy.name = source.name + "(Clone)";
				copy.transform.localPos = position;
				copy.transform.localRot = rotation;
			}
			finally
			{
				building--;
				makingPrefab = wasMaking;
			}
			Sync(copy);
			return original is GameObject ? (Object)copy : (Object)map[original];
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsNotSerialized || f.IsInitOnly) return false;
			return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
					if (Serialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			Type type = value.GetType();
			if (value is Object)
			{
				object mapped;
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
			if (value is Array)
			{
				Array a = (Array)value;
				Array b = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			if (value is IList && type.IsGenericType)
			{
				IList b = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) b.Add(CopyValue(item, map));
				return b;
			}
			if (type.IsSerializable)
			{
				object b = Activator.CreateInstance(type, true);
				CopyFields(value, b, type, map);
				return b;
			}
			// A value whose type is not an array, a generic list or serializable becomes null on
			// the copy, which overwrites whatever the new component's initializer set; Unity
			// leaves fields it does not serialize as the initializer made them.
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, startFrame = frame };
			string typeName = routine.GetType().Name;
			int open = typeName.IndexOf('<'), close = typeName.IndexOf('>');
			c.methodName = open >= 0 && close > open ? typeName.Substring(open + 1, close - open - 1) : typeName;
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (c.routine.MoveNext()) c.waitingOn = c.routine.Current;
				else c.done = true;
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogException(e);
			}
			if (c.done) coroutines.Remove(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && (methodName == null || c.methodName == methodName))
				{
					c.done = true;
					coroutines.Remove(c);
				}
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Each(string message, bool needStarted)
		{
			foreach (MonoBehaviour b in Scripts())
				if (b.live && !b.destroyed && (b.started || !needStarted)) Send(b, message);
		}

		internal static void Step(float deltaTime)
		{
			frame++;
			inFrame = true;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.BeginFrame();
			try
			{
				foreach (MonoBehaviour b in Scripts())
					if (b.live && !b.started && !b.destroyed)
					{
						b.started = true;
						Send(b, "Start");
					}
				// FixedUpdate runs exactly once per Step, whatever deltaTime is, whereas Unity
				// runs it zero or more times a frame to keep a fixed timestep; Step also sends no
				// LateUpdate, which Unity sends after Update.
				Each("FixedUpdate", true);
				Physics.Step();
				Each("Update", true);
				foreach (Coroutine c in coroutines.ToArray())
				{
					if (c.done || c.startFrame == frame) continue;
					if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
					WWW request = c.waitingOn as WWW;
					// Any other yielded value, such as a wait for seconds or for the end of the
					// frame, resumes on the next frame here, whereas Unity waits as the value
					// asks.
					if (request != null && !request.isDone) continue;
					Advance(c);
				}
			}
			finally
			{
				inFrame = false;
				EndOfFrame();
			}
		}

		internal static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Application.LoadNow(level);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				// Destroying a Transform is silently ignored here; Unity refuses it and logs an
				// error.
				if (c is Transform) return;
				Behaviour b = c as Behaviour;
				if (b != null && b.live) { b.live = false; if (b is MonoBehaviour) Send((MonoBehaviour)b, "OnDisable"); }
				if (b is MonoBehaviour) { StopCoroutines((MonoBehaviour)b, null); if (b.awoken) Send((MonoBehaviour)b, "OnDestroy"); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			List<GameObject> tree = Tree(go);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.live) { b.live = false; if (b is MonoBehaviour) Send((MonoBehaviour)b, "OnDisable"); }
				}
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour)
					{
						StopCoroutines((MonoBehaviour)c, null);
						if (((MonoBehaviour)c).awoken) Send((MonoBehaviour)c, "OnDestroy");
					}
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			go.transform.parentTransform = null;
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
		}

		/// <summary>Destroys every object, kept ones too: a fresh start for the host.</summary>
		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			pendingLevel = null;
			Physics.Reset();
		}
	}
}
