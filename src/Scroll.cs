/*
 * Drives the menu system: all menus sit on one strip that is tweened sideways to show the main,
 * second or third section. Start registers each menu's GameObject under its menuId and hides all
 * but the main menu. EnableSelection then activates one menu and sets the menu state, and Update
 * shows or hides the shared tutorial, in-app and discipline objects once the tween has finished.
 * Menu handlers call EnableSelection and MoveTheScroll, usually in that order.
 */
using UnityEngine;

public class Scroll : MonoBehaviour {

	public MainMenu mainMenu;
	public GameMenu gameMenu;
	public Leaderboards leaderboards;
	public Credits credits;
	public Settings settings;
	public Stats stats;
	public Store store;
	public MapSelect mapSelect;
	public GameObject discipline, tutorialButton, inAppButton;

	/// <summary>
	/// Set in Start, so it is null before this component's Start has run.
	/// </summary>
	private static Scroll instance;
	public static Scroll Instance{
		get{
			return instance;
		}
	}

	/// <summary>
	/// Indexed by menuId; the eight menus use IDs 0 to 7, filling every slot.
	/// </summary>
	private GameObject[] menuObjects = new GameObject[8];
	public float transitionSpeed = 0.5f;
	/// <summary>
	/// These are the x positions of the three strip sections; moving the strip further left brings
	/// later sections into view.
	/// </summary>
	internal Vector3 mainMenuPos = new Vector3(30, 30, 10);
	internal Vector3 subMenuPos = new Vector3(-2000, 30, 10);
	internal Vector3 subSubMenuPos = new Vector3(-4000, 30, 10);

	#region Menu State
	/// <summary>
	/// These values are not menuIds; for example, Credits is state 3 but menu ID 4.
	/// </summary>
	public enum MenuState
	{
		MainMenu = 0,
		GameMenu = 1,
		Leaderboards = 2,
		Credits = 3,
		Settings = 4,
		Stats = 5,
		Store = 6,
		ScoreScreen = 7,
		MapSelect = 8

	}
	
	public MenuState menuState;
	#endregion

	public void Start(){
		instance = this;
		Screen.SetResolution(540, 960, true);
		menuObjects[mainMenu.menuId] = mainMenu.gameObject;
		menuObjects[gameMenu.menuId] = gameMenu.gameObject;
		menuObjects[leaderboards.menuId] = leaderboards.gameObject;
		menuObjects[stats.menuId] = stats.gameObject;
		menuObjects[credits.menuId] = credits.gameObject;
		menuObjects[settings.menuId] = settings.gameObject;
		menuObjects[store.menuId] = store.gameObject;
		menuObjects[mapSelect.menuId] = mapSelect.gameObject;

		foreach(GameObject g in menuObjects){
			if(g != mainMenu.gameObject)
				g.SetActive(false);
		}
	}

	public void Update(){
		bool done = MethodLibrary.Instance.tweenFinished;
		if(done){
			// While a tween runs, all three shared objects are hidden; afterwards each is shown
			// only in the states listed below.
			if(menuState == MenuState.GameMenu || menuState == MenuState.MapSelect){
				Display(tutorialButton, true);
			}else{
				Display(tutorialButton, false);
			}

			if(menuState == MenuState.Store){
				Display(inAppButton, true);
			}else{
				Display(inAppButton, false);
			}

			switch(menuState){
			case MenuState.MainMenu:
				Display(discipline, false);
				break;
			case MenuState.GameMenu:
				Display(discipline, true);
				break;
			case MenuState.Leaderboards:
				Display(discipline, false);
				break;
			case MenuState.Credits:
				Display(discipline, false);
				break;
			case MenuState.Settings:
				Display(discipline, false);
				break;
			case MenuState.Stats:
				Display(discipline, true);
				break;
			case MenuState.Store:
				Display(discipline, true);
				break;
			case MenuState.ScoreScreen:
				Display(discipline, true);
				break;
			case MenuState.MapSelect:
				Display(discipline, false);
				break;
			}
		}else{
			Display(tutorialButton, false);
			Display(discipline, false);
			Display(inAppButton, false);
		}
	}

	public void MoveTheScroll(Vector3 newLocation){
		StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(transform, transitionSpeed, newLocation, Vector3.one, 0));
	}

	public void EnableSelection(string name){
		// 10 matches no slot, so an unknown name leaves the state unchanged and the loop below
		// deactivates menus 1 to 7.
		int id = 10;
		switch(name)
		{
		case "MainMenu":
			menuState = MenuState.MainMenu;
			id = mainMenu.menuId;
			break;
		case "MainGameMenu":
			menuState = MenuState.GameMenu;
			id = gameMenu.menuId;
			break;
		case "MainLeaderboard":
			menuState = MenuState.Leaderboards;
			id = leaderboards.menuId;
			break;
		case "MainCredits":
			menuState = MenuState.Credits;
			id = credits.menuId;
			break;
		case "MainSettings":
			menuState = MenuState.Settings;
			id = settings.menuId;
			break;
		case "MainStats":
			menuState = MenuState.Stats;
			id = stats.menuId;
			break;
		case "MainStore":
			menuState = MenuState.Store;
			id = store.menuId;
			break;
		case "MapSelect":
			menuState = MenuState.MapSelect;
			id = mapSelect.menuId;
			break;
		default:
			new UnityException("String does not match any of the case strings");
			break;
		}
		// The loop starts at 1, so the main menu is only ever activated here, never deactivated.
		if(id == 0 && mainMenu.gameObject.activeSelf == false){
				mainMenu.gameObject.SetActive(true);
		}

		for(int i=1; i < menuObjects.Length; i++){
			if(id == i){
				if(!menuObjects[i].activeSelf){
						menuObjects[i].SetActive(true);
				}
			}else{
				if(menuObjects[i].activeSelf){
						menuObjects[i].SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// SetActive is only called when the state differs.
	/// </summary>
	public void Display(GameObject active, bool display){
		if(active.activeSelf != display){
			active.SetActive(display);
		}
	}
}
