// Builds the play scenes (Center: Surrounded, Bottom: Last Stand) in code, as their scene files would hold them.
using System.Collections.Generic;
using StandIn;
using UnityEngine;

/// <summary>
/// Holds the objects Build makes for a play scene, so tests reach them by name after Host loads
/// Center or Bottom. Each Build assigns them anew, so a reference kept from an earlier load points
/// at destroyed objects.
/// </summary>
static class PlayScene
{
	/// <summary>
	/// The bounds boxes sit on layer 8 and the building health objects on layer 9. The ninja masks
	/// are built from these by shift (1 &lt;&lt; 8 = 256, 1 &lt;&lt; 9 = 512), so changing a
	/// constant moves both sides together.
	/// </summary>
	public const int BoundsLayer = 8, TempleLayer = 9;

	public static GameObject ninjaLayer, buildingLayer, selection, gameCompleteObject;
	public static TempleUIITemReceiver mainHall, pagoda, trainingHall;
	public static SpawnManager spawner;
	public static SpecialEffectsManager powers;
	public static SpecialEffect[] powerButtons;
	public static SlashTimeWarpManager slashPower;
	public static ShowHidePowers showHide;
	public static ScoreController score;
	public static Pause pause;
	public static InGameMenu menu;
	public static GameCompleteController complete;
	public static GameOverScore overScore;
	public static Share share;
	public static Invite invite;
	public static SharePrompt sharePrompt;
	public static SpawnLevel level;
	public static SpriteContainer ground;
	public static TreeLayer tree;
	public static NinjaSelectUIItemReceiver[] selectItems;
	public static Dictionary<GlobalConfig.NINJA_TYPES, GameObject> prefabs;

	/// <summary>
	/// Center and Bottom both get their objects from the one Build.
	/// </summary>
	public static void Register()
	{
		Host.Register("Center", 2, Build);
		Host.Register("Bottom", 3, Build);
	}

	/// <summary>
	/// A vanish effect prefab whose spine plays "Vanish"; its destroyer acts at half way and
	/// broadcasts the given method name.
	/// </summary>
	static GameObject Effect(string name, string broadcast)
	{
		GameObject effect = Host.Prefab(name);
		effect.AddComponent<tk2dSpineAnimation>().animationName = "Vanish";
		SpineEffectDestroyer destroyer = effect.AddComponent<SpineEffectDestroyer>();
		destroyer.checkAtPercent = 0.5f;
		destroyer.broadcastMethod = broadcast;
		return effect;
	}

	/// <summary>
	/// A one-shot animation prefab: the animator starts by itself and carries
	/// tk2dAnimationEffectDestroyer.
	/// </summary>
	static GameObject Animated(string name)
	{
		GameObject go = Host.Prefab(name);
		go.AddComponent<tk2dSprite>();
		go.AddComponent<tk2dSpriteAnimator>().playAutomatically = true;
		go.AddComponent<tk2dAnimationEffectDestroyer>();
		return go;
	}

	/// <summary>A ninja prefab: the script, its body, its spine with weapon and bandana, its health bandanas.</summary>
	static GameObject Ninja<T>(string name, GlobalConfig.NINJA_TYPES type, float speed, GameObject vanish, GameObject smoke, GameObject bomb, GameObject slash) where T : Ninja
	{
		GameObject prefab = Host.Prefab(name);
		// A 30 × 30 box is the ninja's body.
		Make.Box(prefab, 30, 30);
		T ninja = prefab.AddComponent<T>();
		ninja.f_speed = speed;
		ninja.g_vanishEffect = vanish;
		ninja.g_vanishEffectSFX = smoke;
		ninja.g_Bomb = bomb;
		ninja.slashEffect = slash;
		// The masks match the layers given to the bounds boxes in Common and to the health objects
		// in Building.
		ninja.lm_gameBoundsMask = 1 << BoundsLayer;
		ninja.lm_templeMask = 1 << TempleLayer;

		// Each ninja gets its own Bandana and spine prefabs. The spine is handed, with the type,
		// to a SpawnNinjaSpine child rather than placed on the ninja, and the BandanaColor under
		// it holds the bandana prefab.
		GameObject bandana = Host.Prefab("Bandana");
		bandana.AddComponent<tk2dSprite>();
		bandana.AddComponent<tk2dSpriteAnimator>();
		GameObject spine = Host.Prefab(name + " Spine");
		spine.AddComponent<tk2dSpineSkeleton>().boneNames = new List<string> { "root", "prop" };
		spine.AddComponent<tk2dSpineAnimation>();
		spine.AddComponent<Weapon>();
		spine.AddComponent<AnimationController>();
		Make.Obj("BandanaColor", spine).AddComponent<BandanaColor>().bandanaPrefab = bandana;
		SpawnNinjaSpine spawnSpine = Make.Obj("Spine", prefab).AddComponent<SpawnNinjaSpine>();
		spawnSpine.ninjaSpine = spine;
		spawnSpine.ninjaType = type;

		GameObject bandanas = Make.Obj("Bandanas", prefab);
		// Three health bandana sprites named Center, Right and Left sit under one BandanaManager.
		foreach (string side in new[] { "Center", "Right", "Left" }) Make.Add<tk2dSprite>(side, bandanas);
		bandanas.AddComponent<BandanaManager>();
		return prefab;
	}

	static void Thrown(GameObject ranged, int count)
	{
		// A 400 × 400 trigger box serves as sight. count thrown objects, each with a 10 × 10 box
		// and speed 400, start inactive under the ranged prefab.
		BoxCollider sight = ranged.AddComponent<BoxCollider>();
		sight.size = new Vector3(400, 400, 1);
		sight.isTrigger = true;
		for (int i = 0; i < count; i++)
		{
			GameObject thrown = Make.Obj("Thrown" + i, ranged);
			Make.Box(thrown, 10, 10);
			thrown.AddComponent<tk2dSprite>();
			thrown.AddComponent<SpecialWeapon>().f_speed = 400;
			thrown.SetActive(false);
		}
	}

	static TempleUIITemReceiver Building(string tag, float x, float y)
	{
		// Places the building under buildingLayer with the tag as its name. A 100 × 100 tapable
		// box sends down and release to OnDown and OnRelease on the building itself, and a Health
		// child sits on TempleLayer. buildingLayer, selection and prefabs must be set before this
		// runs.
		GameObject building = Make.Obj(tag, buildingLayer, x, y);
		building.tag = tag;
		building.AddComponent<tk2dSprite>();
		Make.Box(building, 100, 100);
		tk2dUIItem item = building.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = building;
		item.SendMessageOnDownMethodName = "OnDown";
		item.SendMessageOnReleaseMethodName = "OnRelease";
		GameObject health = Make.Obj("Health", building);
		health.layer = TempleLayer;
		Make.Box(health, 100, 100);
		// Tag "MainHall" maps to MainHall and "Pagoda" to Temple; any other tag becomes
		// TrainingHall.
		health.AddComponent<BuildingHealth>().building = tag == "MainHall" ? BuildingHealth.Building.MainHall : tag == "Pagoda" ? BuildingHealth.Building.Temple : BuildingHealth.Building.TrainingHall;
		TempleUIITemReceiver receiver = building.AddComponent<TempleUIITemReceiver>();
		// Only the main hall is marked, yet every building gets the selection menu and all ninja
		// prefabs.
		receiver.b_isMainHall = tag == "MainHall";
		receiver.g_ninjaSelectionMenu = selection;
		NinjaPrefabs(receiver);
		return receiver;
	}

	/// <summary>Every ninja prefab on a building that sends them.</summary>
	public static void NinjaPrefabs(TempleUIITemReceiver receiver)
	{
		// Indexes prefabs for all eight types, so it throws KeyNotFoundException unless Common has
		// filled the dictionary.
		receiver.g_prefab_basic = prefabs[GlobalConfig.NINJA_TYPES.Basic];
		receiver.g_prefab_katana = prefabs[GlobalConfig.NINJA_TYPES.Katana];
		receiver.g_prefab_tessen = prefabs[GlobalConfig.NINJA_TYPES.Tessen];
		receiver.g_prefab_manriki = prefabs[GlobalConfig.NINJA_TYPES.Manriki];
		receiver.g_prefab_bomber = prefabs[GlobalConfig.NINJA_TYPES.Bomber];
		receiver.g_prefab_fukiya = prefabs[GlobalConfig.NINJA_TYPES.Fukiya];
		receiver.g_prefab_shuriken = prefabs[GlobalConfig.NINJA_TYPES.Shuriken];
		receiver.g_prefab_elite = prefabs[GlobalConfig.NINJA_TYPES.Elite];
	}

	/// <summary>
	/// A prefab holding only a sprite, used for the armory's weapon slots.
	/// </summary>
	static tk2dSprite Sprite(string name) { GameObject p = Host.Prefab(name); return p.AddComponent<tk2dSprite>(); }

	/// <summary>What the play and tutorial scenes share: layers, gestures, the armory, bounds, effects and ninjas.</summary>
	public static void Common()
	{
		// Scenes.Basics runs first. The gesture manager then calls the three named methods on
		// hover over, hover out and release.
		Scenes.Basics();
		ninjaLayer = Make.Obj("NinjaLayer");
		ninjaLayer.tag = "NinjaLayer";
		buildingLayer = Make.Obj("BuildingLayer");
		CustomGestureManager gestures = Make.Add<CustomGestureManager>("CGM");
		gestures.gameObject.tag = "CGM";
		gestures.HoverMethodToTrigger = "CustomOnHoverOver";
		gestures.HoverMethodToUntrigger = "CustomOnHoverOut";
		gestures.ReleaseMethodToTrigger = "CustomOnRelease";

		Armory armory = Make.Add<Armory>("Armory");
		armory.gameObject.tag = "Armory";
		armory.bokken = Sprite("Bokken");
		armory.katana = Sprite("Katana");
		armory.shortKatana = Sprite("ShortKatana");
		armory.dartGun = Sprite("DartGun");
		armory.shuriken = Sprite("Shuriken");
		armory.tessen = Sprite("Tessen");
		armory.bomb = Sprite("Bomb");

		// Four 100-thick, 3000-long boxes around the 540 × 960 field. From its centre (270, 480)
		// they sit 970 left and right (x -700 and 1240) and 1180 below and above (y -700 and
		// 1660).
		foreach (float[] b in new[] { new float[] { -700, 480, 100, 3000 }, new float[] { 1240, 480, 100, 3000 }, new float[] { 270, -700, 3000, 100 }, new float[] { 270, 1660, 3000, 100 } })
			Make.Box(Make.Obj("Bounds", null, b[0], b[1]), b[2], b[3]).gameObject.layer = BoundsLayer;

		// The vanish and smoke effects, the bomb and the slash are shared by every ninja prefab
		// below.
		GameObject vanish = Effect("VanishEffect", "Vanish"), smoke = Effect("VanishSmoke", "Vanish");
		smoke.AddComponent<SmokeSFX>();
		GameObject explosion = Animated("Explosion");
		explosion.AddComponent<ExplosionSFX>();
		GameObject bomb = Host.Prefab("Bomb");
		bomb.AddComponent<tk2dSprite>();
		Make.Box(bomb, 20, 20);
		Bomb bombScript = bomb.AddComponent<Bomb>();
		// A bomb goes off after time 3 and spawns the Explosion prefab, which carries
		// ExplosionSFX.
		bombScript.time = 3;
		bombScript.explosionPrefab = explosion;
		GameObject slash = Host.Prefab("Slash");
		slash.AddComponent<tk2dClippedSprite>();
		slash.AddComponent<Slash>();

		// One prefab per type: Fukiya and Shuriken move at 150, the rest at 300.
		prefabs = new Dictionary<GlobalConfig.NINJA_TYPES, GameObject>
		{
			{ GlobalConfig.NINJA_TYPES.Basic, Ninja<Ninja>("Basic", GlobalConfig.NINJA_TYPES.Basic, 300, vanish, smoke, bomb, slash) },
			{ GlobalConfig.NINJA_TYPES.Katana, Ninja<Katana>("Katana", GlobalConfig.NINJA_TYPES.Katana, 300, vanish, smoke, bomb, slash) },
			{ GlobalConfig.NINJA_TYPES.Tessen, Ninja<Tessen>("Tessen", GlobalConfig.NINJA_TYPES.Tessen, 300, vanish, smoke, bomb, slash) },
			{ GlobalConfig.NINJA_TYPES.Manriki, Ninja<SeekerNinja>("Manriki", GlobalConfig.NINJA_TYPES.Manriki, 300, vanish, smoke, bomb, slash) },
			{ GlobalConfig.NINJA_TYPES.Bomber, Ninja<BomberNinja>("Bomber", GlobalConfig.NINJA_TYPES.Bomber, 300, vanish, smoke, bomb, slash) },
			{ GlobalConfig.NINJA_TYPES.Fukiya, Ninja<Fukiya>("Fukiya", GlobalConfig.NINJA_TYPES.Fukiya, 150, vanish, smoke, bomb, slash) },
			{ GlobalConfig.NINJA_TYPES.Shuriken, Ninja<Shuriken>("Shuriken", GlobalConfig.NINJA_TYPES.Shuriken, 150, vanish, smoke, bomb, slash) },
			{ GlobalConfig.NINJA_TYPES.Elite, Ninja<Elite>("Elite", GlobalConfig.NINJA_TYPES.Elite, 300, vanish, smoke, bomb, slash) },
		};
		// Type tuning after creation: Tessen splash 80, seeker range 400, the bomber drops the
		// shared bomb prefab, and Elite teleports within 300. NinjaTests place enemies to fit
		// these numbers.
		prefabs[GlobalConfig.NINJA_TYPES.Tessen].GetComponent<Tessen>().f_splashRadius = 80;
		prefabs[GlobalConfig.NINJA_TYPES.Manriki].GetComponent<SeekerNinja>().f_seekRange = 400;
		prefabs[GlobalConfig.NINJA_TYPES.Bomber].GetComponent<BomberNinja>().g_dropBomb = bomb;
		prefabs[GlobalConfig.NINJA_TYPES.Elite].GetComponent<Elite>().f_teleportRadius = 300;
		// Fukiya gets one thrown object and Shuriken three; only these two get a sight box.
		Thrown(prefabs[GlobalConfig.NINJA_TYPES.Fukiya], 1);
		Thrown(prefabs[GlobalConfig.NINJA_TYPES.Shuriken], 3);
		// PrefabManager holds the same Elite prefab.
		PrefabManager.Instance.elitePrefab = prefabs[GlobalConfig.NINJA_TYPES.Elite];
		// The slasher is a plain Ninja typed as Katana, faster at 400 and invulnerable.
		slasher = Ninja<Ninja>("Slasher", GlobalConfig.NINJA_TYPES.Katana, 400, vanish, smoke, bomb, slash);
		slasher.GetComponent<Ninja>().b_invulnerable = true;
		tutorialNinja = Ninja<TutorialNinja>("TutorialNinja", GlobalConfig.NINJA_TYPES.Basic, 300, vanish, smoke, bomb, slash);
		// Enemy moves at 60. It and the tutorial ninja share one Arrow prefab, bounded to 0..540
		// by 0..960, through NinjaFinder and TutorialArrow.
		enemy = Ninja<Ninja>("Enemy", GlobalConfig.NINJA_TYPES.Enemy, 60, vanish, smoke, bomb, slash);
		GameObject arrow = Host.Prefab("Arrow");
		arrow.AddComponent<tk2dSprite>();
		Arrow arrowScript = arrow.AddComponent<Arrow>();
		arrowScript.xBounds = new Vector2(0, 540);
		arrowScript.yBounds = new Vector2(0, 960);
		Make.Text("Text", arrow);
		enemy.AddComponent<NinjaFinder>().arrow = arrow;
		tutorialNinja.AddComponent<TutorialArrow>().arrow = arrow;
		thief = Ninja<Thief>("Thief", GlobalConfig.NINJA_TYPES.Thief, 80, vanish, smoke, bomb, slash);
	}

	/// <summary>
	/// Assigned in Common, so they stay null until Common has run.
	/// </summary>
	public static GameObject slasher, tutorialNinja, enemy, thief;

	/// <summary>
	/// Order matters: Common first because buildings need prefabs, the selection before the
	/// buildings, and powers and score before BuildComplete, which reads them.
	/// </summary>
	public static void Build()
	{
		Common();

		selection = Make.Obj("NinjaSelection", null, 270, 600, -5);
		NinjaSelectionChild selectionChild = selection.AddComponent<NinjaSelectionChild>();
		selectItems = new NinjaSelectUIItemReceiver[8];
		for (int i = 0; i < 8; i++)
		{
			// Eight items in a row 60 apart, from x -210 for item 0 to x 210 for item 7, each
			// spawning the type of its index.
			GameObject item = Make.Obj("Select" + (GlobalConfig.NINJA_TYPES)i, selection, -210 + 60 * i, 0);
			Make.Box(item, 50, 50);
			item.AddComponent<Animation>();
			selectItems[i] = item.AddComponent<NinjaSelectUIItemReceiver>();
			selectItems[i].ninjaToSpawn = (GlobalConfig.NINJA_TYPES)i;
		}
		// The selection order holds items 1 to 7; item 0 is left out of it.
		selectionChild.order = new GameObject[7];
		for (int i = 0; i < 7; i++) selectionChild.order[i] = selectItems[i + 1].gameObject;
		selection.SetActive(false);

		mainHall = Building("MainHall", 270, 480);
		pagoda = Building("Pagoda", 150, 300);
		trainingHall = Building("TrainingHall", 390, 300);
		// Every selection item spawns from the main hall.
		foreach (NinjaSelectUIItemReceiver item in selectItems) item.ninjaSpawner = mainHall;

		GameObject wave = Host.Prefab("Wave");
		wave.AddComponent<tk2dTextMesh>();
		wave.AddComponent<WaveIndicator>();
		spawner = Make.Add<SpawnManager>("SpawnManager", null, Scenes.CenterX, Scenes.CenterY);
		spawner.ninjaParent = ninjaLayer;
		spawner.fadePrefab = wave.GetComponent<WaveIndicator>();
		spawner.fadeParentObject = Make.Obj("WaveText");
		spawner.v_spawnOffset = new Vector2(350, 550);
		spawner.i_xExtent = 300;
		spawner.i_yExtent = 500;
		// Four enemy entries and one thief entry.
		spawner.g_ninjaPrefabs = new[] { enemy, enemy, enemy, enemy, thief };

		GameObject display = Host.Prefab("PowerDisplay");
		PowerDisplay powerDisplay = display.AddComponent<PowerDisplay>();
		powerDisplay.sprite = display.AddComponent<tk2dSprite>();
		powerDisplay.text = Make.Text("Time", display);
		powers = Make.Add<SpecialEffectsManager>("Powers");
		// Time warp and explosive powers last 10, the slash time warp 2.
		powers.f_timewarpTime = powers.f_explosiveNinjazTime = 10;
		powers.f_slashTimewarpTime = 2;
		powers.powerDisplayPrefab = display;
		powers.powerDisplayParent = Make.Obj("PowerDisplays");
		powerButtons = new SpecialEffect[3];
		for (int i = 0; i < 3; i++)
		{
			// Three power buttons at x 30 and y 100, 200 and 300. Button i triggers power i
			// through TriggerSpecialEffect on itself and shows its count in a PowerText child.
			tk2dUIItem button = Make.Button("Power" + i, powers.gameObject, 30, 100 + 100 * i, 60, 60);
			button.sendMessageTarget = button.gameObject;
			button.SendMessageOnClickMethodName = "TriggerSpecialEffect";
			powerButtons[i] = button.gameObject.AddComponent<SpecialEffect>();
			powerButtons[i].sem_power = (SpecialEffectsManager.SpecialPowers)i;
			Make.Text("Count", button.gameObject).gameObject.AddComponent<PowerText>();
		}
		// The third button also carries the slash time warp, which spawns the slasher.
		slashPower = powerButtons[2].gameObject.AddComponent<SlashTimeWarpManager>();
		slashPower.g_ninjaToSpawn = slasher;

		showHide = Make.Add<ShowHidePowers>("ShowHidePowers");
		showHide.powerObjects = new[] { powerButtons[0].gameObject, powerButtons[1].gameObject, powerButtons[2].gameObject };
		showHide.toggleObject = Make.Button("Toggle", showHide.gameObject, 30, 550).gameObject;
		showHide.toggleSprite = showHide.toggleObject.GetComponent<tk2dSprite>();
		showHide.iconSprite = Make.Add<tk2dSprite>("Icon", showHide.toggleObject);
		showHide.propCollection = new tk2dSpriteCollectionData { name = "Props" };
		showHide.miscCollection = new tk2dSpriteCollectionData { name = "Misc" };

		score = Make.Add<ScoreController>("Score");
		score.scoreMesh = Make.Text("ScoreText", score.gameObject);
		score.highScoreMesh = Make.Text("HighScoreText", score.gameObject);

		pause = Make.Add<Pause>("Pause");
		// The in-game menu hangs under the pause object, and the ninja selection gets the same
		// Pause.
		pause.pauseButton = Make.Button("PauseButton", pause.gameObject, 500, 920);
		menu = Make.Add<InGameMenu>("InGameMenu", pause.gameObject);
		pause.menuObject = menu.gameObject;
		menu.resumeButton = Make.Button("Resume", menu.gameObject);
		menu.restartButton = Make.Button("Restart", menu.gameObject);
		menu.exitButton = Make.Button("Exit", menu.gameObject);
		menu.yesButton = Make.Button("Yes", menu.gameObject);
		menu.noButton = Make.Button("No", menu.gameObject);
		selectionChild.pause = pause;

		BuildComplete();
		BuildSeason();
		Make.Add<GameAudio>("GameAudio");
	}

	static void BuildComplete()
	{
		// The game-over controller gets the power manager's object, which the game-over test
		// expects to be inactive at the end. It shares ScoreController's score and high-score text
		// meshes.
		GameObject over = Make.Obj("GameComplete");
		complete = over.AddComponent<GameCompleteController>();
		GameOverMove move = over.AddComponent<GameOverMove>();
		overScore = over.AddComponent<GameOverScore>();
		gameCompleteObject = Make.Obj("GameCompleteScreen", over);
		complete.gameCompleteObject = gameCompleteObject;
		complete.playAgain = Make.Button("PlayAgain", gameCompleteObject);
		complete.mainMenu = Make.Button("MainMenu", gameCompleteObject);
		complete.specialEffectManager = powers.gameObject;
		complete.scoreText = score.scoreMesh;
		complete.highScoreText = score.highScoreMesh;
		move.gameCompleteText = Make.Obj("GameCompleteText", gameCompleteObject);
		move.playAgain = complete.playAgain.gameObject;
		move.mainMenu = complete.mainMenu.gameObject;
		move.score = Make.Obj("Score", gameCompleteObject);
		move.ninjaLayer = ninjaLayer;
		move.buildingLayer = buildingLayer;
		move.black = Make.Add<tk2dSprite>("Black", gameCompleteObject);
		overScore.gameCompleteController = complete;
		overScore.scoreText = Make.Text("FinalScore", move.score);
		overScore.highScoreText = Make.Text("NewHighScore", move.score);
		// Hidden from the start; only a new record shows it.
		overScore.highScoreText.gameObject.SetActive(false);
		overScore.disciplineText = Make.Text("Discipline", move.score);

		sharePrompt = Make.Add<SharePrompt>("SharePrompt");
		sharePrompt.promptConfirm = Make.Button("Confirm", sharePrompt.gameObject);
		sharePrompt.promptCancel = Make.Button("Cancel", sharePrompt.gameObject);
		sharePrompt.itemDiscription = Make.Text("Description", sharePrompt.gameObject);
		sharePrompt.bonusText = Make.Text("Bonus", sharePrompt.gameObject);
		sharePrompt.cooldownText = Make.Text("Cooldown", sharePrompt.gameObject);
		share = FacebookButton<Share>("Share", gameCompleteObject);
		invite = FacebookButton<Invite>("Invite", gameCompleteObject);
		// Share and Invite use one SharePrompt.
		share.prompt = invite.prompt = sharePrompt;
		move.facebookShare = share.gameObject;
		move.facebookInvite = invite.gameObject;
	}

	static T FacebookButton<T>(string name, GameObject parent) where T : FacebookButton
	{
		// A 100 × 50 tapable object with an Icon sprite child and the given button component.
		GameObject go = Make.Obj(name, parent);
		Make.Box(go, 100, 50);
		go.AddComponent<tk2dUIItem>();
		Make.Add<tk2dSprite>("Icon", go);
		return go.AddComponent<T>();
	}

	static void BuildSeason()
	{
		level = Make.Add<SpawnLevel>("Level");
		level.levels = new GameObject[4];
		// Level prefab i is named (Level)i plus " Level", e.g. "Winter Level", which the season
		// test finds as "Winter Level(Clone)".
		for (int i = 0; i < 4; i++) { level.levels[i] = Host.Prefab((Level)i + " Level"); level.levels[i].AddComponent<tk2dSprite>(); }
		ground = Make.Add<SpriteContainer>("Ground");
		ground.summerGround = Host.Prefab("Summer Ground");
		ground.summerBackground = Host.Prefab("Summer Background");
		ground.springGround = Host.Prefab("Spring Ground");
		ground.springBackground = Host.Prefab("Spring Background");
		ground.fallGround = Host.Prefab("Fall Ground");
		ground.fallBackground = Host.Prefab("Fall Background");
		ground.winterGround = Host.Prefab("Winter Ground");
		ground.winterBackground = Host.Prefab("Winter Background");
		LayerController layers = Make.Add<LayerController>("Trees");
		// The layer moves at speed 100 between Reset at x 800 and Complete at x -260, all at y
		// 770; the tree starts at x 300.
		layers.speed = 100;
		layers.reset = Make.Obj("Reset", null, 800, 770);
		layers.complete = Make.Obj("Complete", null, -260, 770);
		tree = Make.Add<TreeLayer>("Tree", layers.gameObject, 300, 770);
		tree.gameObject.AddComponent<tk2dSprite>();
		layers.layers.Add(tree.gameObject);
	}
}
