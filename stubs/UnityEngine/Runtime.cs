// Stand-in for the engine's runtime services: time, screen, input, levels, logging, saved
// preferences, device info, sound sources, textures, web requests, cameras and legacy animation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		/// <summary>
		/// The size starts at a fixed 540 by 960 rather than at the real display's size as in
		/// Unity.
		/// </summary>
		public static int width { get; private set; } = 540;
		public static int height { get; private set; } = 960;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public enum KeyCode { None, Space, Escape, K, Q, UpArrow, DownArrow, RightArrow, LeftArrow }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	/// <summary>Input as the host gives it: a pointer, touches and keys.</summary>
	public static class Input
	{
		internal static Vector3 pointer;
		internal static bool button, buttonLastFrame, buttonDown;
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static List<Touch> touchList = new List<Touch>();

		internal static void BeginFrame()
		{
			down.Clear();
			foreach (KeyCode k in held) if (!heldLastFrame.Contains(k)) down.Add(k);
			heldLastFrame.Clear();
			heldLastFrame.UnionWith(held);
			buttonDown = button && !buttonLastFrame;
			buttonLastFrame = button;
		}

		public static Vector3 mousePosition { get { return pointer; } }
		/// <summary>
		/// Only button 0 can read as pressed here, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && buttonDown; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	public static class Application
	{
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<string> levelOrder = new List<string>();
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get { return levelOrder.IndexOf(loadedLevelName); } }
		internal static bool quit;

		/// <summary>Inside a frame the level changes at its end; outside one, at once.</summary>
		public static void LoadLevel(string name)
		{
			if (Engine.inFrame) Engine.pendingLevel = name;
			else LoadNow(name);
		}

		internal static void LoadNow(string name)
		{
			Action build;
			if (!builders.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in Engine.objects.ToArray())
				if (go && go.transform.parent == null && !go.keepOnLoad) Engine.DestroyNow(go);
			loadedLevelName = name;
			Debug.Log("Loaded level " + name);
			Engine.Build(build);
		}

		public static void Quit()
		{
			quit = true;
			Debug.Log("Application.Quit");
		}
	}

	public static class Debug
	{
		internal static readonly List<string> lines = new List<string>();
		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			lines.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>Saved values, kept in the JSON file that PLAYER_PREFS_FILE names (playerprefs.json by default).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string loadedFrom;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") ?? "playerprefs.json"; } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(loadedFrom)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		/// <summary>
		/// Every set rewrites the whole file at once, where Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
		}

		static bool TryGet(string key, JsonValueKind kind, out JsonElement value)
		{
			return Values.TryGetValue(key, out value) && value.ValueKind == kind;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue) { JsonElement e; return TryGet(key, JsonValueKind.Number, out e) && e.TryGetInt32(out int i) ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { JsonElement e; return TryGet(key, JsonValueKind.Number, out e) ? e.GetSingle() : defaultValue; }
		public static string GetString(string key, string defaultValue) { JsonElement e; return TryGet(key, JsonValueKind.String, out e) ? e.GetString() : defaultValue; }
	}

	public static class SystemInfo
	{
		/// <summary>Stable for a machine: a hash of its id file or name.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	/// <summary>Blank sound: only a name and a length.</summary>
	public class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>
		/// The channels and stream arguments are ignored and no sample data is kept; length is
		/// samples over frequency, so 44100 samples at 22050 Hz give 2 seconds.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = lengthSamples / (float)frequency };
		}
	}

	/// <summary>Plays nothing aloud; it keeps time so isPlaying holds from Play or PlayDelayed until the
	/// clip's length has passed, and time tells the position in the clip (0 while a delay runs).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float level = 1, startedAt = -1, pausedAt = -1;

		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }

		public bool isPlaying
		{
			get
			{
				if (startedAt < 0 || pausedAt >= 0 || clip == null) return false;
				return loop || Time.time - startedAt < clip.length;
			}
		}

		public float time
		{
			get
			{
				if (startedAt < 0 || clip == null || clip.length <= 0) return 0;
				float played = Math.Max(0, (pausedAt >= 0 ? pausedAt : Time.time) - startedAt);
				return loop ? played % clip.length : Math.Min(played, clip.length);
			}
		}

		public void Play()
		{
			if (pausedAt >= 0 && startedAt >= 0) startedAt += Time.time - pausedAt;
			else startedAt = Time.time;
			pausedAt = -1;
		}
		public void PlayDelayed(float delay) { startedAt = Time.time + delay; pausedAt = -1; }
		public void Pause() { if (isPlaying) pausedAt = Time.time; }
	}

	/// <summary>Blank picture: only a size.</summary>
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
	}

	/// <summary>Posts the form over HTTP in the background. GAME_SERVER_ADDRESS (host:port) sends every
	/// request to that address instead of the host written in the URL, path kept.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly System.Threading.Tasks.Task task;
		string body, failure;

		public WWW(string url, WWWForm form)
		{
			string address = Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS");
			if (!string.IsNullOrEmpty(address))
			{
				UriBuilder b = new UriBuilder(url);
				string[] hostPort = address.Split(':');
				b.Host = hostPort[0];
				b.Port = hostPort.Length > 1 ? int.Parse(hostPort[1]) : 80;
				url = b.Uri.ToString();
			}
			task = Send(url, form);
		}

		async System.Threading.Tasks.Task Send(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				string text = await response.Content.ReadAsStringAsync();
				if (response.IsSuccessStatusCode) body = text;
				else failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? failure : null; } }
		public string text { get { return isDone && body != null ? body : ""; } }
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;
		public static Camera main
		{
			get
			{
				Camera[] all = (Camera[])Object.FindObjectsOfType(typeof(Camera));
				foreach (Camera c in all) if (c.gameObject.tag == "MainCamera") return c;
				// With no camera tagged MainCamera, the first camera found is returned, unlike
				// Unity, which returns null.
				return all.Length > 0 ? all[0] : null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		/// <summary>World units are screen pixels: the ray starts in front of everything at the same x/y
		/// and goes straight into the screen.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -10000), Vector3.forward); }
	}

	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	/// <summary>Legacy animation without clips: it records which one is blended in.</summary>
	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		internal string blended;
		/// <summary>
		/// Only records the name, while Unity fades the animation's weight in over time.
		/// </summary>
		public void Blend(string animation) { blended = animation; }
		/// <summary>
		/// Does nothing, unlike Unity, which puts the named animation back to its start.
		/// </summary>
		public void Rewind(string animation) { }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
