// Builds the Tutorial scene in code: its steps in order (the first shown), each with the buildings
// it shows or the player practises on, the next button and the power managers the slash and power
// steps use.
using System.Collections.Generic;
using StandIn;
using UnityEngine;

static class TutorialScene
{
	/// <summary>
	/// Set on each Tutorial build so tests can reach these objects.
	/// </summary>
	public static TutorialProgress progress;
	public static tk2dUIItem next;
	public static GameObject[] steps;
	public static SpawnPlayerInteraction[] buildings;
	public static NinjaSelectUIItemReceiver[] selectItems;
	public static tk2dUIItem slashButton, summaryStart;
	public static tk2dUIItem[] powerButtons;
	public static Grid grid;
	public static tk2dTextMesh spawnDirections, changeDirections;

	/// <summary>
	/// A gesture prefab with a spine skeleton of bones root and Point, and a gesture T whose hold
	/// prefab carries a sprite.
	/// </summary>
	static GameObject Gesture<T>(string name) where T : Gesture
	{
		GameObject prefab = Host.Prefab(name);
		prefab.AddComponent<tk2dSpineAnimation>();
		prefab.AddComponent<tk2dSpineSkeleton>().boneNames = new List<string> { "root", "Point" };
		prefab.AddComponent<T>().holdPrefab = Host.Prefab("Hold");
		prefab.GetComponent<T>().holdPrefab.AddComponent<tk2dSprite>();
		return prefab;
	}

	/// <summary>
	/// Three info children, a text box, timewarp and explosive times of 5 and a slash timewarp of
	/// 1. Power displays come from a prefab with a sprite, a Time text and one info object,
	/// parented under the manager.
	/// </summary>
	static TutorialPowerManager Manager(GameObject parent)
	{
		TutorialPowerManager manager = Make.Add<TutorialPowerManager>("PowerManager", parent);
		manager.information = new[] { Make.Obj("Info0", manager.gameObject), Make.Obj("Info1", manager.gameObject), Make.Obj("Info2", manager.gameObject) };
		manager.textBox = Make.Obj("TextBox", manager.gameObject);
		manager.f_timewarpTime = manager.f_explosiveNinjazTime = 5;
		manager.f_slashTimewarpTime = 1;
		GameObject display = Host.Prefab("TutorialPowerDisplay");
		TutorialPowerDisplay powerDisplay = display.AddComponent<TutorialPowerDisplay>();
		powerDisplay.sprite = display.AddComponent<tk2dSprite>();
		powerDisplay.text = Make.Text("Time", display);
		powerDisplay.info = new[] { Make.Obj("Info", display) };
		manager.powerDisplayPrefab = display;
		manager.powerDisplayParent = manager.gameObject;
		return manager;
	}

	/// <summary>
	/// A 60 by 60 button at x 30 that sends TriggerSpecialEffect to itself, where ActivatePowers
	/// handles it with power cast from 0, 1 or 2. A Count text shows the power's count.
	/// </summary>
	static tk2dUIItem PowerButton(TutorialPowerManager manager, int power, float y)
	{
		tk2dUIItem button = Make.Button("Power" + power, manager.gameObject, 30, y, 60, 60);
		button.sendMessageTarget = button.gameObject;
		button.SendMessageOnClickMethodName = "TriggerSpecialEffect";
		button.gameObject.AddComponent<ActivatePowers>().sem_power = (SpecialEffectsManager.SpecialPowers)power;
		Make.Text("Count", button.gameObject).gameObject.AddComponent<TutorialPowerText>();
		return button;
	}

	/// <summary>A step's own building, pressable: Tutorial moves every step to (270, 290), so the main hall
	/// stands at (270, 480) and the others at (150, 300) and (390, 300), where the demos place their gestures.</summary>
	static tk2dSprite Building(Tutorial step, int index)
	{
		// index must be 0, 1 or 2, since places has three rows. Down and release messages go to
		// the building's own object.
		float[][] places = { new float[] { 0, 190 }, new float[] { -120, 10 }, new float[] { 120, 10 } };
		tk2dUIItem item = Make.Button("Building" + index, step.gameObject, places[index][0], places[index][1], 100, 100);
		item.sendMessageTarget = item.gameObject;
		item.SendMessageOnDownMethodName = "OnDown";
		item.SendMessageOnReleaseMethodName = "OnRelease";
		return item.GetComponent<tk2dSprite>();
	}

	/// <summary>A change step's main hall, with every ninja prefab and the selection its hold opens.</summary>
	static ChangeNinjaInteraction MainHall(Tutorial step, GameObject selection)
	{
		// Building 0, flagged as the main hall, opens selection; PlayScene.NinjaPrefabs fills its
		// ninja prefabs.
		ChangeNinjaInteraction hall = Building(step, 0).gameObject.AddComponent<ChangeNinjaInteraction>();
		hall.b_isMainHall = true;
		hall.g_ninjaSelectionMenu = selection;
		PlayScene.NinjaPrefabs(hall);
		return hall;
	}

	/// <summary>
	/// Each step is a root object named after its type, and list order is step order. Only the
	/// first step stays active; the component is added after deactivating, so Unity holds later
	/// steps' Awake until they are shown.
	/// </summary>
	static T Step<T>(List<GameObject> list) where T : Tutorial
	{
		GameObject go = Make.Obj(typeof(T).Name, null);
		list.Add(go);
		if (list.Count > 1) go.SetActive(false);
		return go.AddComponent<T>();
	}

	public static void Build()
	{
		// Builds the shared play objects first, so tutorialNinja and slasher exist for the steps
		// below.
		PlayScene.Common();
		GameObject tutorialNinja = PlayScene.tutorialNinja;

		// Eight items 60 apart from x -210 to 210 under the selection at (270, 600): Ninja01 is
		// type 0, and so on up to Ninja08 as type 7.
		GameObject selection = Make.Obj("NinjaSelection", null, 270, 600, -5);
		selectItems = new NinjaSelectUIItemReceiver[8];
		for (int i = 0; i < 8; i++)
		{
			GameObject item = Make.Obj("Ninja0" + (i + 1), selection, -210 + 60 * i, 0);
			Make.Box(item, 50, 50);
			item.AddComponent<Animation>();
			selectItems[i] = item.AddComponent<NinjaSelectUIItemReceiver>();
			selectItems[i].ninjaToSpawn = (GlobalConfig.NINJA_TYPES)i;
		}

		// One shared manager at the root, with power buttons at y 100, 200 and 300 and the toggle
		// at y 550.
		TutorialPowerManager powers = Manager(null);
		ShowHidePowers showHide = powers.gameObject.AddComponent<ShowHidePowers>();
		powerButtons = new[] { PowerButton(powers, 0, 100), PowerButton(powers, 1, 200), PowerButton(powers, 2, 300) };
		showHide.powerObjects = new[] { powerButtons[0].gameObject, powerButtons[1].gameObject, powerButtons[2].gameObject };
		showHide.toggleObject = Make.Button("Toggle", powers.gameObject, 30, 550).gameObject;
		showHide.toggleSprite = showHide.toggleObject.GetComponent<tk2dSprite>();
		showHide.iconSprite = Make.Add<tk2dSprite>("Icon", showHide.toggleObject);

		List<GameObject> list = new List<GameObject>();
		// Welcome, TutorialPowerToggle and TutorialPowerSummary all work on this same powers
		// object.
		Step<Welcome>(list).powers = powers.gameObject;
		Step<TutorialPoint>(list);
		Step<TutorialBuildings>(list);
		Step<TutorialEnemyTypes>(list);
		Step<TutorialEnemyArrows>(list);
		TutorialSpawn spawn = Step<TutorialSpawn>(list);
		spawn.gesturePrefab = Gesture<SpawnGesture>("SpawnGesture");
		spawn.gesturePrefab.GetComponent<SpawnGesture>().ninjaPrefab = tutorialNinja;
		// The demo's buildings take no input. The player spawn step's buildings each get
		// SpawnPlayerInteraction, which spawns tutorialNinja.
		spawn.buildings = new[] { Building(spawn, 0), Building(spawn, 1), Building(spawn, 2) };
		spawnDirections = Make.Text("Directions", spawn.gameObject);
		spawnDirections.gameObject.AddComponent<SpawnDirections>();
		TutorialPlayerSpawn playerSpawn = Step<TutorialPlayerSpawn>(list);
		playerSpawn.buildings = new[] { Building(playerSpawn, 0), Building(playerSpawn, 1), Building(playerSpawn, 2) };
		buildings = new SpawnPlayerInteraction[3];
		for (int i = 0; i < 3; i++)
		{
			buildings[i] = playerSpawn.buildings[i].gameObject.AddComponent<SpawnPlayerInteraction>();
			buildings[i].tutorialNinjaPrefab = tutorialNinja;
		}
		TutorialChangeNinja changeDemo = Step<TutorialChangeNinja>(list);
		changeDemo.gesturePrefab = Gesture<ChangeNinjaGesture>("ChangeGesture");
		changeDemo.gesturePrefab.GetComponent<ChangeNinjaGesture>().holdTimePrefab = Host.Prefab("HoldTime");
		changeDemo.gesturePrefab.GetComponent<ChangeNinjaGesture>().ninjaPrefab = tutorialNinja;
		changeDemo.building = MainHall(changeDemo, selection).gameObject;
		changeDemo.ninjaSelectionObject = selection;
		changeDirections = Make.Text("Directions", changeDemo.gameObject);
		changeDirections.gameObject.AddComponent<ChangeDirections>();
		TutorialPlayerChange playerChange = Step<TutorialPlayerChange>(list);
		// Only this hall takes input, and every selection item spawns through it, not through the
		// demo's hall.
		ChangeNinjaInteraction change = MainHall(playerChange, selection);
		change.interaction = true;
		playerChange.buildings = new[] { change.GetComponent<tk2dSprite>() };
		foreach (NinjaSelectUIItemReceiver item in selectItems) item.ninjaSpawner = change;

		TutorialShowSlash showSlash = Step<TutorialShowSlash>(list);
		showSlash.pressGesture = Gesture<PressGesture>("PressGesture");
		showSlash.gesturePos = Make.Obj("GesturePos", showSlash.gameObject, 30, 300).transform;
		// The demo slash uses its own manager under the step. Its grid has 5 nodes spaced 50
		// apart, 410 above the step, with a Seeker gesture moving at speed 200.
		TutorialSlashPower demoSlash = Make.Add<TutorialSlashPower>("DemoSlash", Manager(showSlash.gameObject).gameObject);
		demoSlash.g_ninjaToSpawn = PlayScene.slasher;
		grid = Make.Add<Grid>("Grid", showSlash.gameObject, 0, 410);
		Make.Box(grid.gameObject, 150, 150);
		grid.spaceing = 50;
		grid.nodeNumber = 5;
		grid.prefab = Host.Prefab("Node");
		grid.prefab.AddComponent<Node>();
		grid.gesturePrefab = Gesture<Seeker>("Seeker");
		grid.gesturePrefab.GetComponent<Seeker>().speed = 200;
		grid.slash = demoSlash;
		showSlash.grid = grid;

		TutorialPlayerSlash playerSlash = Step<TutorialPlayerSlash>(list);
		// The player's slash has a separate manager with one power 2 button, which also carries
		// the slash power, hidden at first.
		TutorialPowerManager slashManager = Manager(playerSlash.gameObject);
		slashButton = PowerButton(slashManager, 2, 300);
		TutorialSlashPower slashPower = slashButton.gameObject.AddComponent<TutorialSlashPower>();
		slashPower.show = false;
		slashPower.button = slashButton;
		slashPower.g_ninjaToSpawn = PlayScene.slasher;
		playerSlash.power = slashPower;

		Step<TutorialPowerToggle>(list).powers = powers.gameObject;
		Step<TutorialPowers>(list);
		TutorialPowerSummary summary = Step<TutorialPowerSummary>(list);
		summary.powers = powers.gameObject;
		summary.manager = powers;
		summary.toggleButton = showHide.toggleObject;
		summary.toggleArrow = Make.Obj("ToggleArrow", summary.gameObject);
		summary.hints = new[] { Make.Obj("Hint", summary.gameObject) };
		summary.textMesh = Make.Text("Text", Make.Obj("TextBox", summary.gameObject));
		// TryIt sends StartScript to the summary step.
		summaryStart = Make.Button("TryIt", summary.gameObject);
		summaryStart.sendMessageTarget = summary.gameObject;
		summaryStart.SendMessageOnClickMethodName = "StartScript";
		Step<TutorialGetMoreNinjas>(list);
		Step<Continue>(list);
		steps = list.ToArray();

		// Next, at (450, 60), advances through steps in the order they were added.
		next = Make.Button("Next", null, 450, 60);
		Make.Text("Label", next.gameObject).text = "Next";
		progress = next.gameObject.AddComponent<TutorialProgress>();
		progress.steps = steps;
	}
}
