// Stand-in for the host program that runs the game's scripts: it registers level builders (the
// scenes, built in code), keeps prefabs out of the scene, steps frames and gives input as a player
// gives it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
	public static class Host
	{
		public const float Frame = 0.02f;
		static tk2dUIItem pressedItem;

		public static IReadOnlyList<string> Log { get { return Debug.lines; } }
		public static bool QuitRequested { get { return Application.quit; } }

		/// <summary>A fresh start of the game process: every object, level builder, input and SDK state goes.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Application.builders.Clear();
			Application.levelOrder.Clear();
			Application.quit = false;
			Debug.lines.Clear();
			Input.held.Clear();
			Input.heldLastFrame.Clear();
			Input.button = Input.buttonLastFrame = false;
			Input.touchList.Clear();
			pressedItem = null;
			touching = false;
			FB.Reset();
			Unibiller.Reset();
		}

		/// <summary>Registers the builder of a level at its build index.</summary>
		public static void Register(string level, int index, Action build)
		{
			while (Application.levelOrder.Count <= index) Application.levelOrder.Add(null);
			Application.levelOrder[index] = level;
			Application.builders[level] = build;
		}

		public static void Load(string level) { Application.LoadLevel(level); }

		/// <summary>Builds objects as a scene holds them: their scripts wake once all is built.</summary>
		public static void Build(Action build) { Engine.Build(build); }

		/// <summary>An object kept out of the scene, to be instantiated.</summary>
		public static GameObject Prefab(string name)
		{
			Engine.makingPrefab = true;
			try { return new GameObject(name); }
			finally { Engine.makingPrefab = false; }
		}

		/// <summary>A child object; a prefab's children are prefab parts too.</summary>
		public static GameObject Child(GameObject parent, string name)
		{
			Engine.makingPrefab = parent.isPrefab;
			try
			{
				GameObject go = new GameObject(name);
				go.transform.parentTransform = parent.transform;
				parent.transform.children.Add(go.transform);
				return go;
			}
			finally { Engine.makingPrefab = false; }
		}

		public static void Step(float deltaTime = Frame) { Engine.Step(deltaTime); }

		/// <summary>Steps frames for that much game time, or until the game quits.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !Application.quit; t += Frame) Step();
		}

		/// <summary>Steps frames until done() holds, the game quits or the game time runs out; web replies are awaited in real time.</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds = 30)
		{
			DateTime wallLimit = DateTime.UtcNow.AddSeconds(20);
			for (float t = 0; t < maxSeconds; t += Frame)
			{
				if (done() || Application.quit) break;
				Step();
				if (Engine.coroutines.Exists(c => c.waitingOn is WWW && !((WWW)c.waitingOn).isDone))
				{
					System.Threading.Thread.Sleep(2);
					if (DateTime.UtcNow < wallLimit) t -= Frame;
				}
			}
			return done();
		}

		public static void Key(KeyCode key, bool down)
		{
			if (down) Input.held.Add(key); else Input.held.Remove(key);
		}

		/// <summary>Presses a key for one frame.</summary>
		public static void Tap(KeyCode key)
		{
			Key(key, true);
			Step();
			Key(key, false);
			Step();
		}

		static bool touching;

		/// <summary>Moves the pointer: the mouse, or the finger while one touches.</summary>
		public static void PointerMove(Vector2 position)
		{
			Input.pointer = new Vector3(position.x, position.y, 0);
			if (touching) Input.touchList = new List<Touch> { new Touch { fingerId = 0, position = position } };
		}

		/// <summary>Puts the pointer down, the mouse button or a finger: the UI item under it, if any, is pressed.</summary>
		public static void PointerDown(Vector2 position, bool touch = false)
		{
			touching = touch;
			PointerMove(position);
			Input.button = !touch;
			pressedItem = ItemAt(position);
			if (pressedItem != null) Guard(pressedItem.Press);
		}

		/// <summary>Lifts the pointer: the pressed item is released, and clicked when the pointer is still over it.</summary>
		public static void PointerUp()
		{
			Input.button = false;
			Input.touchList.Clear();
			touching = false;
			tk2dUIItem item = pressedItem;
			pressedItem = null;
			if (item != null) Guard(() => item.Release(ItemAt(Input.pointer) == item));
		}

		static tk2dUIItem ItemAt(Vector2 position)
		{
			foreach (RaycastHit hit in Physics.RaycastAll(new Ray(new Vector3(position.x, position.y, -10000), Vector3.forward), float.MaxValue))
			{
				tk2dUIItem item = hit.collider.GetComponent<tk2dUIItem>();
				if (item != null && item.Usable) return item;
			}
			return null;
		}

		/// <summary>Presses and releases a UI item, as a tap on it does.</summary>
		public static void Click(tk2dUIItem item)
		{
			Guard(item.Press);
			Guard(() => item.Release(true));
		}

		/// <summary>An exception in a script is logged and play goes on, as the engine does.</summary>
		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}
}
