/*
 * Lets the player pick a season map, then records the level and loads the scene for the current
 * game mode. On enable it subscribes the four buttons, caches lock info for the three lockable
 * seasons and unlocks those Wrapper reports as owned; summer has no lock.
 */
using UnityEngine;

public class MapSelect : MenuBehaviour {

	public tk2dUIItem spring;
	public tk2dUIItem summer;
	public tk2dUIItem fall;
	public tk2dUIItem winter;
	private MapButtonInfo springInfo;
	private MapButtonInfo fallInfo;
	private MapButtonInfo winterInfo;

	void Awake () {
		menuId = 7;
	}

	void OnEnable(){
		spring.OnClickUIItem += MapSelected;
		summer.OnClickUIItem += MapSelected;
		fall.OnClickUIItem += MapSelected;
		winter.OnClickUIItem += MapSelected;
		springInfo = spring.GetComponent<MapButtonInfo>();
		fallInfo = fall.GetComponent<MapButtonInfo>();
		winterInfo = winter.GetComponent<MapButtonInfo>();

		// Without the Wrapper instance the cached locks keep their current values.
		if(Wrapper.Instance != null){
			UnlockMaps();
		}
	}

	void OnDisable(){
		spring.OnClickUIItem -= MapSelected;
		summer.OnClickUIItem -= MapSelected;
		fall.OnClickUIItem -= MapSelected;
		winter.OnClickUIItem -= MapSelected;
	}

	private void MapSelected(tk2dUIItem item){
		// Buttons are matched by GameObject name, and the summer button is named "Default". A
		// locked season leaves CurrentLevel as it was, and the game still launches with that
		// level.
		switch(item.name)
		{
		case "Spring":
			if(!springInfo.locked){
				Wrapper.Instance.CurrentLevel = (int)Level.Spring;
				LoadManager.Instance.LoadCoverIndex = (int)Level.Spring;
			}
			break;
		case "Default":
			Wrapper.Instance.CurrentLevel = (int)Level.Summer;
			LoadManager.Instance.LoadCoverIndex = (int)Level.Summer;
			break;
		case "Fall":
			if(!fallInfo.locked){
			Wrapper.Instance.CurrentLevel = (int)Level.Fall;
			LoadManager.Instance.LoadCoverIndex = (int)Level.Fall;
			}
			break;
		case "Winter":
			if(!winterInfo.locked){
				Wrapper.Instance.CurrentLevel = (int)Level.Winter;
				LoadManager.Instance.LoadCoverIndex = (int)Level.Winter;
			}
			break;
		default:
			Debug.LogWarning("Map Name not found");
			break;
		}
		MenuBehaviour.Play_ClickEffect();
		LaunchGame();
		// Saves whatever level is current after the switch; TreeLayer reads this back as the last
		// season.
		KeyLibrary.Instance.SaveLastSeason(Wrapper.Instance.CurrentLevel);
	}

	private void LaunchGame(){
		// Surrounded loads the "Center" scene and LastStand the "Bottom" scene; any other mode
		// only logs a warning.
		switch((GameMode)Wrapper.Instance.CurrentGameMode)
		{
		case GameMode.Surrounded:
			LoadManager.Instance.LoadLevel("Center");
			break;
		case GameMode.LastStand:
			LoadManager.Instance.LoadLevel("Bottom");
			break;
		default:
			Debug.LogWarning("Game Mode Failed to Launch. Current Game Mode Int: " + Wrapper.Instance.CurrentGameMode);
			break;
		}
	}

	private void UnlockMaps(){
		// Slots 0, 1 and 2 of unlockedLevels are spring, fall and winter; a non-zero entry unlocks
		// the map, and nothing here locks it again.
		if(Wrapper.Instance.unlockedLevels[0] != 0){
			springInfo.locked = false;
		}

		if(Wrapper.Instance.unlockedLevels[1] != 0){
			fallInfo.locked = false;
		}

		if(Wrapper.Instance.unlockedLevels[2] != 0){
			winterInfo.locked = false;
		}
	}
}
