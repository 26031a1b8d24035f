/*
 * Wires the main menu's five buttons to open their submenu and scroll to the second menu position.
 * Each handler plays the click sound, enables the chosen menu through Scroll, then starts the
 * tween, so the target menu is already active as the scroll moves in.
 */
using UnityEngine;

public class MainMenu : MenuBehaviour {


	private Scroll scroll;
	public tk2dUIItem start, leaderboard, stats, settings, credits;

	void Awake () {
		menuId = 0;
		scroll = transform.parent.GetComponent<Scroll>();

	}

	/// <summary>
	/// Subscribed here and removed in OnDisable, so a disabled main menu ignores its buttons and
	/// re-enabling never adds a handler twice.
	/// </summary>
	public void OnEnable(){
		start.OnClick += StartClicked;
		leaderboard.OnClick += LeaderboardClicked;
		stats.OnClick += StatsClicked;
		credits.OnClick += CreditsClicked;
		settings.OnClick += SettingsClicked;
	}

	public void OnDisable(){
		start.OnClick -= StartClicked;
		leaderboard.OnClick -= LeaderboardClicked;
		stats.OnClick -= StatsClicked;
		credits.OnClick -= CreditsClicked;
		settings.OnClick -= SettingsClicked;
	}

	public void StartClicked(){
		MenuBehaviour.Play_ClickEffect();
		scroll.EnableSelection(gameMenu);
		scroll.MoveTheScroll(scroll.subMenuPos);
	}
	
	public void LeaderboardClicked(){
		MenuBehaviour.Play_ClickEffect();
		scroll.EnableSelection(leaderboardMenu);
		scroll.MoveTheScroll(scroll.subMenuPos);
	}

	public void StatsClicked(){
		MenuBehaviour.Play_ClickEffect();
		scroll.EnableSelection(statsMenu);
		scroll.MoveTheScroll(scroll.subMenuPos);
	}

	public void CreditsClicked(){
		MenuBehaviour.Play_ClickEffect();
		scroll.EnableSelection(creditsMenu);
		scroll.MoveTheScroll(scroll.subMenuPos);
	}

	public void SettingsClicked(){
		MenuBehaviour.Play_ClickEffect();
		scroll.EnableSelection(settingsMenu);
		scroll.MoveTheScroll(scroll.subMenuPos);
	}
}
