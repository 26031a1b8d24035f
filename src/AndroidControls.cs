/*
 * Maps the back key (Escape on Android) to an action chosen by which scene is loaded: quit from
 * the splash scene, step back through the menu screens, or pause in either gameplay scene. One
 * instance is kept across scene loads. The menu branch reads and moves the Scroll singleton, and
 * the gameplay branches call Pause, so those objects must exist in the scenes where the branches
 * run.
 */
using UnityEngine;

public class AndroidControls : MonoBehaviour {

	static AndroidControls instance;

	public static AndroidControls Instance
	{
		get
		{
			return AndroidControls.instance;
		}
	}
	
	/// <summary>
	/// Order matters: GetLevelIndex returns positions in this array, and the cases 0 to 3 in Update
	/// follow them.
	/// </summary>
	internal string[] levels = {"Splash", "Menu", "Center", "Bottom"};

	void Awake()
	{
		if(instance != null)
		{
			Destroy(gameObject);
		}
		else
			instance = this;

		DontDestroyOnLoad(this.gameObject);
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			int index = GetLevelIndex();
			switch(index)
			{
			case 0:
				Application.Quit();
				break;
			case 1:	
				Scroll.MenuState menu = Scroll.Instance.menuState;
				NavigateMenu(menu);
				break;
			case 2:
				Pause.Instance.PauseTheGame();
				break;
			case 3:
				Pause.Instance.PauseTheGame();
				break;
			default:
				Debug.LogError("No Level of this Index:" + index);
				break;
			}
		}
	}
	
	int GetLevelIndex()
	{
		// 10 is returned when the loaded scene matches no entry, which reaches the default case
		// and logs an error.
		int i = 10;
		
		for(int n = 0; n < levels.Length; n++)
		{
			if(Application.loadedLevelName == levels[n])
			{
				i = n;
				break;
			}
		}
		
		return i;
	}

	void NavigateMenu(Scroll.MenuState menu)
	{
		switch(menu)
		{
		case Scroll.MenuState.MainMenu:
			// From the main menu, back loads levels[0], the splash scene, where a second press
			// quits.
			LoadManager.Instance.LoadLevel(levels[0]);
			break;
		case Scroll.MenuState.Leaderboards:
		case Scroll.MenuState.GameMenu:
		case Scroll.MenuState.Credits:
		case Scroll.MenuState.Stats:
		case Scroll.MenuState.Settings:
			SubToMain();
			break;
		case Scroll.MenuState.Store:
		case Scroll.MenuState.ScoreScreen:
		case Scroll.MenuState.MapSelect:
			SecondtoFirst();
			break;
		}
	}

	void SubToMain()
	{
		Scroll.Instance.menuState = Scroll.MenuState.MainMenu;
		Scroll.Instance.MoveTheScroll(Scroll.Instance.mainMenuPos);
	}
	
	void SecondtoFirst()
	{
		MenuBehaviour menu = new MenuBehaviour();
		Scroll.Instance.EnableSelection(menu.gameMenu);
		Scroll.Instance.MoveTheScroll(Scroll.Instance.subMenuPos);
	}
}
