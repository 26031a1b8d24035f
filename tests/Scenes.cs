// Builds the game's scenes in code, as the scene files would hold them, for the tests.
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>
/// Helpers that build GameObjects and components the way the scene files would lay them out. Each
/// helper returns the new component so callers can wire it into fields.
/// </summary>
static class Make
{
	/// <summary>
	/// With a parent, the object is made through Host.Child; otherwise it is a root object. The
	/// position is local, so under a parent it is an offset: each leaderboard Row i sits at (0,
	/// -100 * i) under Content.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = parent != null ? Host.Child(parent, name) : new GameObject(name);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Takes no z, so objects made this way sit at z 0 in their parent.
	/// </summary>
	public static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	/// <summary>
	/// Depth is fixed at 1. The splash's 540 by 960 box, centred at (270, 480), covers x 0 to 540
	/// and y 0 to 960.
	/// </summary>
	public static BoxCollider Box(GameObject go, float w, float h)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, 1);
		return box;
	}

	/// <summary>
	/// Adds the collider, then the sprite, then the item, and returns the item. The default size is
	/// 100 by 50.
	/// </summary>
	public static tk2dUIItem Button(string name, GameObject parent, float x = 0, float y = 0, float w = 100, float h = 50)
	{
		GameObject go = Obj(name, parent, x, y);
		Box(go, w, h);
		go.AddComponent<tk2dSprite>();
		return go.AddComponent<tk2dUIItem>();
	}

	public static tk2dTextMesh Text(string name, GameObject parent = null) { return Add<tk2dTextMesh>(name, parent); }

	/// <summary>
	/// Mono at 1000 samples a second, so the sample count is seconds * 1000 and the clip lasts the
	/// given seconds: 2 gives 2000 samples and 60 gives 60000. Fractions of a millisecond are
	/// dropped by the cast.
	/// </summary>
	public static AudioClip Clip(string name, float seconds = 1) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false); }
}

static class Scenes
{
	/// <summary>
	/// Half of the 540 by 960 screen the splash collider covers.
	/// </summary>
	public const float CenterX = 270, CenterY = 480;

	/// <summary>A fresh game process, with its own saved progress unless keepProgress.</summary>
	public static void Restart(bool keepProgress = false)
	{
		Host.Reset();
		if (!keepProgress)
			Environment.SetEnvironmentVariable("PLAYER_PREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json"));
		// Persistent comes before the camera and the splash, so the splash scene finds the wrapper
		// and audio already built.
		Host.Register("Splash", 0, () => { Persistent(); Basics(); SplashScreen(); });
		Host.Register("Menu", 1, () => { Basics(); MenuScene.Build(); });
		PlayScene.Register();
		Host.Register("Tutorial", 4, TutorialScene.Build);
	}

	/// <summary>What every scene holds: its camera and its tween library.</summary>
	public static void Basics()
	{
		Camera();
		Make.Add<MethodLibrary>("MethodLibrary");
	}

	/// <summary>
	/// The camera sits 10 units toward the viewer, tagged MainCamera, with tk2dCamera added before
	/// Camera.
	/// </summary>
	public static Camera Camera()
	{
		GameObject go = Make.Obj("Main Camera", null, 0, 0, -10);
		go.tag = "MainCamera";
		go.AddComponent<tk2dCamera>();
		return go.AddComponent<Camera>();
	}

	/// <summary>
	/// References to what Persistent and SplashScreen last built, so tests can reach them; each
	/// Splash build overwrites them.
	/// </summary>
	public static Wrapper wrapper;
	public static LoadManager loadManager;
	public static SFXController sfx;
	public static BackgroundAudio music;
	public static AudioLibrary audioLibrary;

	public static Splash splash;

	/// <summary>
	/// Prefab with a spine animation, a 40 by 40 box and SplashMovement.
	/// </summary>
	static GameObject Jumper(string name)
	{
		GameObject prefab = Host.Prefab(name);
		prefab.AddComponent<tk2dSpineAnimation>();
		Make.Box(prefab, 40, 40);
		prefab.AddComponent<SplashMovement>();
		return prefab;
	}

	/// <summary>
	/// Makes count boxed points named name plus index, 200 apart along x from x.
	/// Points("LargeTarget", 2, 200, 100) gives LargeTarget0 at (200, 100) and LargeTarget1 at
	/// (400, 100).
	/// </summary>
	static GameObject[] Points(string name, int count, float x, float y)
	{
		GameObject[] points = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			points[i] = Make.Obj(name + i, null, x + 200 * i, y);
			Make.Box(points[i], 20, 20);
		}
		return points;
	}

	/// <summary>The splash screen, tapped to go on, and the ninjas that jump across it.</summary>
	public static void SplashScreen()
	{
		// The z of 5 keeps the screen behind anything at z 0.
		GameObject screen = Make.Obj("Splash", null, CenterX, CenterY, 5);
		Make.Box(screen, 540, 960);
		// The item makes the full-screen box tappable for Splash.
		screen.AddComponent<tk2dUIItem>();
		splash = screen.AddComponent<Splash>();

		// Each ninja kind gets one spawn point at x 0 and two targets at x 200 and 400, each kind
		// on its own row at y 100, 300, 500 and 700.
		SplashManager jumps = Make.Add<SplashManager>("SplashManager");
		jumps.largePrefab = Jumper("Large");
		jumps.smallPrefab = Jumper("Small");
		jumps.thiefPrefab = Jumper("Thief");
		jumps.smallThiefPrefab = Jumper("SmallThief");
		jumps.largeParentGameObject = Make.Obj("Large ninjas");
		jumps.smallParentGameObject = Make.Obj("Small ninjas");
		jumps.largeSpawnPoints = Points("LargeSpawn", 1, 0, 100);
		jumps.smallSpawnPoints = Points("SmallSpawn", 1, 0, 300);
		jumps.thiefSpawnPoints = Points("ThiefSpawn", 1, 0, 500);
		jumps.smallThiefSpawnPoint = Points("SmallThiefSpawn", 1, 0, 700);
		jumps.largePositions = Points("LargeTarget", 2, 200, 100);
		jumps.smallPositions = Points("SmallTarget", 2, 200, 300);
		jumps.thiefPositions = Points("ThiefTarget", 2, 200, 500);
		jumps.smallThiefPositions = Points("SmallThiefTarget", 2, 200, 700);
	}

	/// <summary>The objects the Splash scene holds that live on through every level.</summary>
	public static void Persistent()
	{
		// Wrapper and KeyLibrary share this one tagged object.
		GameObject global = Make.Obj("Global Wrapper");
		global.tag = "Global Wrapper";
		wrapper = global.AddComponent<Wrapper>();
		global.AddComponent<KeyLibrary>();

		audioLibrary = Make.Add<AudioLibrary>("AudioLibrary");
		// Every public AudioClip field of AudioLibrary gets a 2-second clip named after the field,
		// so no library clip is left null.
		foreach (var field in typeof(AudioLibrary).GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(audioLibrary, Make.Clip(field.Name, 2));
		// The effects object sits under the audio library, tagged, with four AudioSources added
		// before its controller.
		GameObject effects = Make.Obj("SFX", audioLibrary.gameObject);
		effects.tag = "SFXAudio";
		for (int i = 0; i < 4; i++) effects.AddComponent<AudioSource>();
		sfx = effects.AddComponent<SFXController>();
		GameObject background = Make.Obj("BackgroundAudio", audioLibrary.gameObject);
		background.tag = "BackgroundAudio";
		music = background.AddComponent<BackgroundAudio>();
		music.backgroundMusic = Make.Clip("menu music", 60);

		GameObject load = Make.Obj("LoadManager");
		loadManager = load.AddComponent<LoadManager>();
		// Each edge point is one screen (540 by 960) from the centre (270, 480): right at 270 +
		// 540, left at 270 - 540, top at 480 + 960 and bottom at 480 - 960.
		loadManager.right = Make.Obj("Right", load, 810, 480).transform;
		loadManager.top = Make.Obj("Top", load, 270, 1440).transform;
		loadManager.left = Make.Obj("Left", load, -270, 480).transform;
		loadManager.bottom = Make.Obj("Bottom", load, 270, -480).transform;
		// Cover names come from Level values 0 to 3. The loop only indexes sprites, so the
		// LoadManager's sprites array must already hold four slots.
		for (int i = 0; i < 4; i++)
		{
			GameObject cover = Host.Prefab("Cover " + (Level)i);
			cover.AddComponent<tk2dSprite>();
			loadManager.sprites[i] = cover.GetComponent<tk2dSprite>();
		}

		PrefabManager prefabs = Make.Add<PrefabManager>("PrefabManager");
		// 128 by 128, the width SocialTests expects of the user texture after sign-in.
		prefabs.defalutUserImage = new Texture2D(128, 128) { name = "default user" };
		// The floating score text prefab carries its text mesh and FloatingText.
		GameObject scoreText = Host.Prefab("ScoreText");
		scoreText.AddComponent<tk2dTextMesh>();
		scoreText.AddComponent<FloatingText>();
		prefabs.ninjaScoreText = scoreText;

		Make.Add<AndroidControls>("AndroidControls");
		// MenuScene.Build later reads FacebookItem.Instance for the sign-in button.
		Make.Add<FacebookItem>("FacebookItem");
	}
}

/// <summary>The Menu scene: the scroll with its menus, the store's prompt and the shared buttons.</summary>
static class MenuScene
{
	/// <summary>
	/// Set on each Menu build so tests can click and read these objects.
	/// </summary>
	public static Scroll scroll;
	public static Store store;
	public static Prompt prompt;
	public static StoreContainer[] containers;
	public static tk2dTextMesh disciplineText, modeTitle;
	public static LeaderContainter board;
	public static BonusDiscipline bonus;
	public static InApp inApp;
	public static tk2dUIItem signIn;
	public static FacebookPrompt facebookPrompt;
	public static FacebookImage picture;

	/// <summary>
	/// The Unlock button is the container's first child item, which StoreTests finds with
	/// GetComponentInChildren. The image sprite is named after the container.
	/// </summary>
	static StoreContainer Container(string name, GameObject parent, int contentID, int cost)
	{
		GameObject go = Make.Obj(name, parent);
		StoreContainer c = go.AddComponent<StoreContainer>();
		c.contentID = contentID;
		c.cost = cost;
		Make.Button("Unlock", go);
		c.priceText = Make.Text("Price", go);
		c.unlockedText = Make.Text("Unlocked", go);
		c.image = Make.Add<tk2dSprite>("Image", go);
		c.image.SetSprite(name);
		// Only ids from 100 to 999 get an Amount display: TimeWarp (100) does, while Katana (10)
		// and Spring (1000) do not.
		if (contentID >= 100 && contentID < 1000) Make.Text("Amount", Make.Obj("Amount", go)).gameObject.AddComponent<AmountText>();
		return c;
	}

	public static void Build()
	{
		// The scroll sits at (30, 30, 10), and all eight menus are its children.
		GameObject scrollObject = Make.Obj("Scroll", null, 30, 30, 10);
		scroll = scrollObject.AddComponent<Scroll>();
		scroll.mainMenu = Make.Add<MainMenu>("MainMenu", scrollObject);
		scroll.gameMenu = Make.Add<GameMenu>("GameMenu", scrollObject);
		scroll.leaderboards = Make.Add<Leaderboards>("Leaderboards", scrollObject);
		scroll.stats = Make.Add<Stats>("Stats", scrollObject);
		scroll.credits = Make.Add<Credits>("Credits", scrollObject);
		scroll.settings = Make.Add<Settings>("Settings", scrollObject);
		scroll.store = Make.Add<Store>("Store", scrollObject);
		scroll.mapSelect = Make.Add<MapSelect>("MapSelect", scrollObject);

		MainMenu main = scroll.mainMenu;
		main.start = Make.Button("Start", main.gameObject);
		main.leaderboard = Make.Button("Leaderboard", main.gameObject);
		main.stats = Make.Button("Stats", main.gameObject);
		main.settings = Make.Button("Settings", main.gameObject);
		main.credits = Make.Button("Credits", main.gameObject);

		GameMenu game = scroll.gameMenu;
		game.center = Make.Button("Center", game.gameObject);
		game.bottem = Make.Button("Bottom", game.gameObject);
		game.store = Make.Button("Store", game.gameObject);

		MapSelect maps = scroll.mapSelect;
		maps.spring = MapButton("Spring", maps.gameObject);
		// Summer uses the Default sprite and is the only map unlocked here.
		maps.summer = MapButton("Default", maps.gameObject);
		maps.summer.GetComponent<MapButtonInfo>().locked = false;
		maps.fall = MapButton("Fall", maps.gameObject);
		maps.winter = MapButton("Winter", maps.gameObject);
		modeTitle = Make.Text("Title", maps.gameObject);
		modeTitle.gameObject.AddComponent<GameModeDisplay>();

		Stats stats = scroll.stats;
		stats.centerHighScore = Make.Text("CenterHighScore", stats.gameObject);
		stats.centerGamesPlayed = Make.Text("CenterGamesPlayed", stats.gameObject);
		stats.bottomHighScore = Make.Text("BottomHighScore", stats.gameObject);
		stats.bottomGamesPlayed = Make.Text("BottomGamesPlayed", stats.gameObject);
		stats.totalDicipline = Make.Text("TotalDiscipline", stats.gameObject);
		stats.totalKills = Make.Text("TotalKills", stats.gameObject);
		stats.statText = new GameObject[] { stats.centerHighScore.gameObject, stats.centerGamesPlayed.gameObject, stats.bottomHighScore.gameObject, stats.bottomGamesPlayed.gameObject, stats.totalDicipline.gameObject, stats.totalKills.gameObject };
		// The loops only index ninjas and powers, so both arrays must already exist with at least
		// 8 and 3 slots.
		stats.statObjectNinjas = new GameObject[8];
		for (int i = 0; i < 8; i++) { stats.ninjas[i] = Make.Text("Ninja" + i, stats.gameObject); stats.statObjectNinjas[i] = stats.ninjas[i].gameObject; }
		stats.statObjectPowers = new GameObject[3];
		for (int i = 0; i < 3; i++) { stats.powers[i] = Make.Text("Power" + i, stats.gameObject); stats.statObjectPowers[i] = stats.powers[i].gameObject; }

		Credits credits = scroll.credits;
		credits.content = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			CreditContainer entry = Make.Add<CreditContainer>("Credit" + i, credits.gameObject);
			// The units are 100, 200 and 300 high.
			entry.unitHeight = 100 * (i + 1);
			credits.content[i] = entry.gameObject;
		}

		Settings settings = scroll.settings;
		settings.backgroundSound = Make.Add<tk2dUIScrollbar>("MusicSlider", settings.gameObject);
		settings.backgroundProgress = Make.Add<tk2dUIProgressBar>("MusicBar", settings.gameObject);
		settings.SFXSound = Make.Add<tk2dUIScrollbar>("EffectsSlider", settings.gameObject);
		settings.SFXProgress = Make.Add<tk2dUIProgressBar>("EffectsBar", settings.gameObject);
		settings.backgroundSound.highlightProgressBar = settings.backgroundProgress;
		settings.SFXSound.highlightProgressBar = settings.SFXProgress;

		board = Make.Add<LeaderContainter>("Board", scroll.leaderboards.gameObject);
		board.content = Make.Obj("Content", board.gameObject);
		board.noInternet = Make.Obj("NoInternet", board.gameObject);
		board.reconnect = Make.Button("Reconnect", board.noInternet);
		board.modeChanger = new[] { Make.Button("ModeLeft", board.content), Make.Button("ModeRight", board.content) };
		board.ranks = new tk2dTextMesh[5];
		board.scores = new tk2dTextMesh[5];
		// Five rows step down 100 each: Row0 at y 0, Row4 at y -400.
		for (int i = 0; i < 5; i++)
		{
			GameObject row = Make.Obj("Row" + i, board.content, 0, -100 * i);
			board.ranks[i] = Make.Text("Rank", row);
			board.scores[i] = Make.Text("Score", row);
		}
		board.playerEntryObject = Make.Text("PlayerEntry", board.content);
		board.gameModeText = Make.Text("Mode", board.content);
		board.serverPrefab = Host.Prefab("Server");
		board.serverPrefab.AddComponent<NFWebConnector>();

		store = scroll.store;
		// Katana credits unlockedNinjas, TimeWarp unlockedPowers and Spring unlockedLevels, as
		// StoreTests shows.
		containers = new[]
		{
			Container("Katana", store.gameObject, 10, 1000),
			Container("TimeWarp", store.gameObject, 100, 300),
			Container("Spring", store.gameObject, 1000, 2000),
		};
		store.storeContents = containers;

		// One Back button to Main for each of the five listed menus, all under the scroll, and one
		// more that goes back to Sub.
		foreach (Component menu in new Component[] { scroll.gameMenu, scroll.leaderboards, scroll.stats, scroll.credits, scroll.settings })
			Make.Button("Back", scrollObject).gameObject.AddComponent<BackButton>().backTo = BackButton.BackTo.Main;
		Make.Button("BackToGameMenu", scrollObject).gameObject.AddComponent<BackButton>().backTo = BackButton.BackTo.Sub;

		disciplineText = Make.Text("Discipline");
		disciplineText.gameObject.AddComponent<DisciplineText>();
		scroll.discipline = disciplineText.gameObject;
		tk2dUIItem tutorial = Make.Button("TutorialButton", null);
		tutorial.gameObject.AddComponent<TutorialButton>();
		// BonusDiscipline is a child of the tutorial button.
		bonus = Make.Obj("BonusDiscipline", tutorial.gameObject).AddComponent<BonusDiscipline>();
		scroll.tutorialButton = tutorial.gameObject;
		tk2dUIItem inAppButton = Make.Button("InAppButton", null);
		// The toggle shows inApp and hides the scroll, as SocialTests checks.
		InAppToggle toggle = inAppButton.gameObject.AddComponent<InAppToggle>();
		scroll.inAppButton = inAppButton.gameObject;
		inApp = Make.Add<InApp>("InApp");
		toggle.inAppObject = inApp.gameObject;
		toggle.menuComponents = new[] { scrollObject };
		inApp.bundle1 = Make.Button("Bundle1", inApp.gameObject);
		inApp.bundle2 = Make.Button("Bundle2", inApp.gameObject);
		inApp.bundle3 = Make.Button("Bundle3", inApp.gameObject);
		inApp.cancel = Make.Button("Cancel", inApp.gameObject);
		inApp.confirm = Make.Button("Confirm", inApp.gameObject);
		// The order is kept, so bundles[0] belongs to bundle1.
		inApp.bundles = new[] { inApp.bundle1, inApp.bundle2, inApp.bundle3 }.Select(b => b.gameObject.AddComponent<InAppButtonBehaviour>()).ToArray();

		// Icon is the sign-in object's first child, which SocialTests reads as the button's shown
		// state.
		GameObject signInObject = Make.Obj("SignIn");
		Make.Box(signInObject, 100, 50);
		signIn = signInObject.AddComponent<tk2dUIItem>();
		Make.Add<tk2dSprite>("Icon", signInObject);
		Initialize initialize = signInObject.AddComponent<Initialize>();
		// Needs the FacebookItem that Splash's Persistent built.
		initialize.facebookItem = FacebookItem.Instance;
		facebookPrompt = Make.Add<FacebookPrompt>("FacebookPrompt");
		facebookPrompt.gameObject.AddComponent<DescriptionLibrary>();
		facebookPrompt.cancel = Make.Button("Cancel", facebookPrompt.gameObject);
		facebookPrompt.confirm = Make.Button("Confirm", facebookPrompt.gameObject);
		facebookPrompt.discipline = Make.Obj("PromptDiscipline", facebookPrompt.gameObject);
		initialize.prompt = facebookPrompt.gameObject;
		// Border1 is the picture's first child; after sign-in, FacebookImage.image is parented
		// here.
		picture = Make.Add<FacebookImage>("Picture");
		Make.Add<tk2dSprite>("Border1", picture.gameObject);
		Make.Add<tk2dSprite>("Border2", picture.gameObject);

		// Tagged Prompt, with its DescriptionLibrary on the same object.
		GameObject promptObject = Make.Obj("Prompt");
		promptObject.tag = "Prompt";
		promptObject.AddComponent<DescriptionLibrary>();
		prompt = promptObject.AddComponent<Prompt>();
		prompt.cancel = Make.Button("Cancel", promptObject);
		prompt.confirm = Make.Button("Confirm", promptObject);
		prompt.increase = Make.Button("Increase", promptObject);
		prompt.decrease = Make.Button("Decrease", promptObject);
		prompt.amountText = Make.Text("Amount", promptObject);
		prompt.descriptionText = Make.Text("Description", promptObject);
		prompt.priceText = Make.Text("Price", Make.Obj("PriceBox", promptObject));
		prompt.confirmText = Make.Text("ConfirmText", promptObject);
		prompt.itemImage = Make.Add<tk2dSprite>("ItemImage", promptObject);
		prompt.discipline = Make.Obj("PromptDiscipline", promptObject);
		prompt.store = store.gameObject;
		// CantAfford is a root object; its first child, Note, holds the message and backing the
		// store tests check.
		GameObject afford = Make.Obj("CantAfford");
		prompt.canAfford = afford.AddComponent<AffordText>();
		GameObject note = Make.Obj("Note", afford);
		note.AddComponent<tk2dTextMesh>().text = "Not enough Discipline";
		Make.Add<tk2dSprite>("Backing", note);
	}

	/// <summary>
	/// The map button's graphic is the sprite Make.Button added, with a Tween child and locked and
	/// label texts.
	/// </summary>
	static tk2dUIItem MapButton(string name, GameObject parent)
	{
		tk2dUIItem item = Make.Button(name, parent);
		MapButtonInfo info = item.gameObject.AddComponent<MapButtonInfo>();
		Make.Add<tk2dUITweenItem>("Tween", item.gameObject);
		info.lockedText = Make.Text("Locked", item.gameObject);
		info.buttonText = Make.Text("Label", item.gameObject);
		info.buttonGraphic = item.GetComponent<tk2dSprite>();
		return item;
	}
}
