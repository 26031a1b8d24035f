/*
 * Holds menu scene names and a menu id, plus a shared click sound picked at random.
 */
using UnityEngine;

public class MenuBehaviour : MonoBehaviour {
	
	internal string mainMenu = "MainMenu";
	internal string gameMenu = "MainGameMenu";
	internal string leaderboardMenu = "MainLeaderboard";
	internal string creditsMenu = "MainCredits";
	internal string statsMenu = "MainStats";
	internal string settingsMenu = "MainSettings";
	internal string storeMenu = "MainStore";
	internal string mapMenu = "MapSelect";
	
	internal int menuId;
	
	public MenuBehaviour() {
		menuId = 10;
	}
	
	public static void Play_ClickEffect()
	{
		// Range(0,3) returns 0, 1 or 2 with equal odds, which picks one of three selection sounds.
		int randomNumber = Random.Range(0,3);
		switch(randomNumber)
		{
		case 0:
			SFXController.Instance.Play_MenuSelection01();
			break;
		case 1:
			SFXController.Instance.Play_MenuSelection02();
			break;
		case 2:
			SFXController.Instance.Play_MenuSelection03();
			break;
		}
		
	}
}
