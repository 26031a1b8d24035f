// Does the engine's part for the first scene: builds the objects the Splash scene holds, runs
// frames, taps the splash once the server has answered the version check, and ends when Menu has
// loaded. Point GAME_SERVER_ADDRESS at the game server stand-in (example/run.sh does).
using System;
using StandIn;
using UnityEngine;

/// <summary>
/// Builds the Splash scene's objects in code and drives it like a player. Frames run until the
/// version check has an answer, then one tap on the splash, then frames run until Menu loads or the
/// game quits; the exit code reports which.
/// </summary>
public static class Program
{
	/// <summary>
	/// A null parent gives a root scene object. Otherwise Host.Child attaches it, and it counts as
	/// a prefab part when the parent is a prefab. Positions are local, in the 540x960 screen space.
	/// </summary>
	static GameObject Child(GameObject parent, string name, float x, float y)
	{
		GameObject go = parent == null ? new GameObject(name) : Host.Child(parent, name);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// By Unity's AudioClip.Create arguments, 2000 samples at 1000 Hz on one channel make a
	/// two-second clip.
	/// </summary>
	static AudioClip Clip(string name) { return AudioClip.Create(name, 2000, 1, 1000, false); }

	static void SplashScene()
	{
		GameObject camera = Child(null, "Main Camera", 0, 0);
		camera.tag = "MainCamera";
		camera.AddComponent<tk2dCamera>();
		camera.AddComponent<Camera>();

		GameObject global = Child(null, "Global Wrapper", 0, 0);
		global.tag = "Global Wrapper";
		global.AddComponent<Wrapper>();
		global.AddComponent<KeyLibrary>();
		Child(null, "MethodLibrary", 0, 0).AddComponent<MethodLibrary>();

		AudioLibrary library = Child(null, "AudioLibrary", 0, 0).AddComponent<AudioLibrary>();
		// Reflection fills every public AudioClip field of AudioLibrary with a clip named after
		// that field, so none of them stays null.
		foreach (var field in typeof(AudioLibrary).GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(library, Clip(field.Name));
		GameObject sfx = Child(library.gameObject, "SFX", 0, 0);
		sfx.tag = "SFXAudio";
		for (int i = 0; i < 4; i++) sfx.AddComponent<AudioSource>();
		sfx.AddComponent<SFXController>();
		GameObject music = Child(library.gameObject, "BackgroundAudio", 0, 0);
		music.tag = "BackgroundAudio";
		music.AddComponent<BackgroundAudio>().backgroundMusic = Clip("menu music");

		LoadManager load = Child(null, "LoadManager", 0, 0).AddComponent<LoadManager>();
		// The four anchors lie one screen away from the centre (270, 480). For example, right is
		// 270 + 540 = 810, top is 480 + 960 = 1440, and bottom is 480 - 960 = -480.
		load.right = Child(load.gameObject, "Right", 810, 480).transform;
		load.top = Child(load.gameObject, "Top", 270, 1440).transform;
		load.left = Child(load.gameObject, "Left", -270, 480).transform;
		load.bottom = Child(load.gameObject, "Bottom", 270, -480).transform;
		// load.sprites must already be an array of at least four entries. Each cover sprite sits
		// on a prefab, so it stays out of the scene.
		for (int i = 0; i < 4; i++) load.sprites[i] = Host.Prefab("Cover" + i).AddComponent<tk2dSprite>();

		PrefabManager prefabs = Child(null, "PrefabManager", 0, 0).AddComponent<PrefabManager>();
		prefabs.defalutUserImage = new Texture2D(128, 128);
		Child(null, "AndroidControls", 0, 0).AddComponent<AndroidControls>();
		Child(null, "FacebookItem", 0, 0).AddComponent<FacebookItem>();

		SplashManager jumps = Child(null, "SplashManager", 0, 0).AddComponent<SplashManager>();
		jumps.largeParentGameObject = jumps.smallParentGameObject = jumps.gameObject;
		// All four spawn fields share one single-element array: a point on the left edge at
		// mid-height.
		jumps.largeSpawnPoints = jumps.smallSpawnPoints = jumps.thiefSpawnPoints = jumps.smallThiefSpawnPoint = new[] { Child(null, "Spawn", 0, 480) };
		// All four position fields share the same two points: a landing point at the screen centre
		// and an exit point at x = 600, past the right edge at 540.
		jumps.largePositions = jumps.smallPositions = jumps.thiefPositions = jumps.smallThiefPositions = new[] { Child(null, "Land", 270, 480), Child(null, "Exit", 600, 480) };
		GameObject jumper = Host.Prefab("Jumper");
		jumper.AddComponent<tk2dSpineAnimation>();
		jumper.AddComponent<SplashMovement>();
		jumps.largePrefab = jumps.smallPrefab = jumps.thiefPrefab = jumps.smallThiefPrefab = jumper;

		GameObject screen = Child(null, "Splash", 270, 480);
		// The box is centred at (270, 480) and sized 540x960, so it covers the whole screen. A
		// press anywhere hits this tk2dUIItem in Host's raycast.
		screen.AddComponent<BoxCollider>().size = new Vector3(540, 960, 1);
		screen.AddComponent<tk2dUIItem>();
		screen.AddComponent<Splash>();
	}

	public static int Main()
	{
		// Index 0 is Splash and index 1 is Menu. Menu builds nothing; it only has to load so that
		// the loop below can see it.
		Host.Register("Splash", 0, SplashScene);
		Host.Register("Menu", 1, () => { });
		Host.Load("Splash");
		// Waits until a VersionControl exists and its _rc differs from -100, or the game quits, or
		// RunUntil's default 30 seconds of game time run out.
		Host.RunUntil(() => UnityEngine.Object.FindObjectOfType(typeof(VersionControl)) is VersionControl v && v._rc != -100);
		// Looked up again because RunUntil can return without one; a null result prints "none".
		VersionControl version = (VersionControl)UnityEngine.Object.FindObjectOfType(typeof(VersionControl));
		Console.WriteLine("Version reply: " + (version == null ? "none" : version._rc.ToString()));

		// Press at the centre, one frame, then release over the same item: Host counts that as a
		// click.
		Host.PointerDown(new Vector2(270, 480));
		Host.Step();
		Host.PointerUp();
		Host.RunUntil(() => Application.loadedLevelName == "Menu" || Host.QuitRequested, 5);
		Console.WriteLine("Connection: " + Wrapper.Instance.connection + ", level: " + Application.loadedLevelName + (Host.QuitRequested ? ", quit" : ""));
		return Application.loadedLevelName == "Menu" || Host.QuitRequested ? 0 : 1;
	}
}
