/*
 * Walks the menu side of the game: the cover transition between scenes, and the scroll that slides
 * to each sub-menu and back. It also covers the Escape key in splash, menu and play, mode and map
 * choice with locked maps, and the volume sliders. The stats and credits layout and a leaderboard
 * entry are checked last. Every test begins with Scenes.Restart and loads Splash, then reads
 * loadManager, music, sfx and KeyLibrary through Scenes. ScrollChildren supplies the helpers that
 * find the scroll's sub-menus and back buttons among its direct children.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Scene changes, menu navigation, the back key, mode and map choice, settings, stats and credits.</summary>
public class MenuTests
{
	/// <summary>
	/// The season is saved between loading Splash and its first step; WinterCoversMakeNoLeavesSound
	/// passes Winter here.
	/// </summary>
	static void Splash(int season = 0)
	{
		Scenes.Restart();
		Host.Load("Splash");
		KeyLibrary.Instance.SaveLastSeason(season);
		Host.Step();
	}

	static void Menu()
	{
		Splash();
		Host.Load("Menu");
		Host.Step();
	}

	/// <summary>
	/// True while any effects source plays a clip whose name starts with "leaves"; the covers are
	/// expected to start that sound except in winter.
	/// </summary>
	static bool LeavesPlayed() { return Scenes.sfx.GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name.StartsWith("leaves")); }

	[Fact]
	public void SceneChangeSlidesCoversInLoadsAfterASecondAndTakesThemAway()
	{
		Splash();
		LoadManager load = Scenes.loadManager;
		// Each of the four anchors receives one cover child while a load runs and none once it is
		// over.
		Transform[] anchors = { load.right, load.top, load.left, load.bottom };
		Vector3 right = load.right.position;
		load.LoadLevel("Menu");
		Assert.All(anchors, a => Assert.Equal(1, a.childCount));
		Assert.True(LeavesPlayed());
		// A second LoadLevel while the first is running is ignored: the level that arrives is
		// still Menu.
		load.LoadLevel("Center");
		Host.Run(0.98f);
		Assert.Equal("Splash", Application.loadedLevelName);
		// After 0.98 the right cover has moved 480 to the left and the level is unchanged; Menu
		// then loads within 0.1. Precision 0 rounds both sides to whole units.
		Assert.Equal(right.x - 480, load.right.position.x, 0);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Menu", 0.1f));
		// A further 1.2 brings the right anchor back to its start while it still holds its cover;
		// the covers go only after another 0.5.
		Host.Run(1.2f);
		Assert.Equal(right, load.right.position);
		Assert.All(anchors, a => Assert.Equal(1, a.childCount));
		Host.Run(0.5f);
		Assert.All(anchors, a => Assert.Equal(0, a.childCount));
		Assert.Equal("Menu", Application.loadedLevelName);

		// PlayAgain reloads even the level already loaded: the current Menu's MainMenu must be
		// destroyed within 2.
		load.PlayAgain("Menu");
		MainMenu before = MenuScene.scroll.mainMenu;
		Assert.True(Host.RunUntil(() => !before, 2));
	}

	[Fact]
	public void WinterCoversMakeNoLeavesSound()
	{
		Splash((int)Level.Winter);
		Scenes.loadManager.LoadLevel("Menu");
		Assert.All(new[] { Scenes.loadManager.right }, a => Assert.Equal(1, a.childCount));
		Assert.False(LeavesPlayed());
	}

	[Fact]
	public void MenuButtonsOpenTheirSubMenuMoveTheScrollAndBackReturns()
	{
		Menu();
		Scroll scroll = MenuScene.scroll;
		// The three arrays run in parallel: button i must open menus[i] and set states[i].
		var buttons = new[] { scroll.mainMenu.start, scroll.mainMenu.leaderboard, scroll.mainMenu.stats, scroll.mainMenu.settings, scroll.mainMenu.credits };
		var menus = new MenuBehaviour[] { scroll.gameMenu, scroll.leaderboards, scroll.stats, scroll.settings, scroll.credits };
		var states = new[] { Scroll.MenuState.GameMenu, Scroll.MenuState.Leaderboards, Scroll.MenuState.Stats, Scroll.MenuState.Settings, Scroll.MenuState.Credits };
		// BackButtons keep child order: the first serves every first-level sub-menu, and the last
		// one is the store's.
		tk2dUIItem back = scroll.BackButtons().First();
		for (int i = 0; i < buttons.Length; i++)
		{
			Host.Click(buttons[i]);
			Host.Run(0.6f);
			Assert.Equal(states[i], scroll.menuState);
			// Only the chosen sub-menu may be active beside the main menu.
			Assert.Equal(new[] { menus[i] }, scroll.ChildComponents<MenuBehaviour>().Where(m => m.gameObject.activeSelf && !(m is MainMenu)));
			// Every first-level sub-menu moves the scroll to x -2000; the main menu sits at x 30
			// and the store at x -4000.
			Assert.Equal(new Vector3(-2000, 30, 10), scroll.transform.localPosition);
			// Discipline shows only for start (i 0) and stats (i 2), and the tutorial button only
			// for start.
			Assert.Equal(i == 0 || i == 2, scroll.discipline.activeSelf);
			Assert.Equal(i == 0, scroll.tutorialButton.activeSelf);
			Host.Click(back);
			Host.Run(0.6f);
			Assert.Equal(Scroll.MenuState.MainMenu, scroll.menuState);
			Assert.Equal(new Vector3(30, 30, 10), scroll.transform.localPosition);
		}
		Host.Click(scroll.mainMenu.start);
		Host.Click(scroll.gameMenu.store);
		Host.Run(0.6f);
		Assert.True(scroll.inAppButton.activeSelf);
		Assert.False(scroll.tutorialButton.activeSelf);
		Assert.Equal(new Vector3(-4000, 30, 10), scroll.transform.localPosition);
		Host.Click(scroll.BackButtons().Last());
		Host.Run(0.6f);
		Assert.Equal(Scroll.MenuState.GameMenu, scroll.menuState);
		Assert.True(scroll.gameMenu.gameObject.activeSelf);
	}

	[Fact]
	public void EscapeQuitsOnSplashStepsBackInTheMenuAndPausesPlay()
	{
		Splash();
		// On Splash, Escape requests that the application quit.
		Host.Tap(KeyCode.Escape);
		Assert.True(Host.QuitRequested);

		Menu();
		Host.Click(MenuScene.scroll.mainMenu.start);
		Host.Click(MenuScene.scroll.gameMenu.store);
		Host.Run(0.6f);
		// Escape steps back one scroll level at a time, store to game menu to main menu. From the
		// main menu it goes back to Splash instead of quitting.
		Host.Tap(KeyCode.Escape);
		Host.Run(0.6f);
		Assert.Equal(Scroll.MenuState.GameMenu, MenuScene.scroll.menuState);
		Host.Tap(KeyCode.Escape);
		Host.Run(0.6f);
		Assert.Equal(Scroll.MenuState.MainMenu, MenuScene.scroll.menuState);
		Host.Tap(KeyCode.Escape);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Splash", 3));
		Assert.False(Host.QuitRequested);

		PlayTests.Play();
		// In play, Escape opens the pause menu and stops the spawner.
		Host.Tap(KeyCode.Escape);
		Assert.True(PlayScene.menu.gameObject.activeSelf);
		Assert.False(PlayScene.spawner.enabled);
	}

	[Fact]
	public void ModeAndUnlockedMapStartTheGameWhileLockedMapsRefuse()
	{
		Menu();
		Scroll scroll = MenuScene.scroll;
		Host.Click(scroll.mainMenu.start);
		// The button named bottem picks Last Stand and opens map select with that title.
		Host.Click(scroll.gameMenu.bottem);
		Host.Run(0.6f);
		Assert.Equal((int)GameMode.LastStand, Wrapper.Instance.CurrentGameMode);
		Assert.Equal(Scroll.MenuState.MapSelect, scroll.menuState);
		Assert.Equal("Last Stand", MenuScene.modeTitle.text);
		// Fall is still locked here, so after a run of 1.2 the level is still Menu.
		Host.Click(scroll.mapSelect.fall);
		Host.Run(1.2f);
		Assert.Equal("Menu", Application.loadedLevelName);

		// Fall is unlocked, then map select is turned off and on so it is enabled again with the
		// unlock in place.
		Wrapper.Instance.unlockedLevels[1] = 1;
		scroll.mapSelect.gameObject.SetActive(false);
		scroll.mapSelect.gameObject.SetActive(true);
		Host.Step();
		Host.Click(scroll.mapSelect.fall);
		// A valid choice stores the level in Wrapper, saves it as the last season and gives it to
		// loadManager as the cover index, then loads Bottom.
		Assert.Equal((int)Level.Fall, Wrapper.Instance.CurrentLevel);
		Assert.Equal((int)Level.Fall, KeyLibrary.Instance.LoadLastSeason());
		Assert.Equal((int)Level.Fall, Scenes.loadManager.LoadCoverIndex);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Bottom", 3));

		Menu();
		Host.Click(MenuScene.scroll.mainMenu.start);
		// The center button picks Surrounded, and summer needs no unlock to load Center.
		Host.Click(MenuScene.scroll.gameMenu.center);
		Host.Run(0.6f);
		Assert.Equal((int)GameMode.Surrounded, Wrapper.Instance.CurrentGameMode);
		Assert.Equal("Surrounded", MenuScene.modeTitle.text);
		Host.Click(MenuScene.scroll.mapSelect.summer);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Center", 3));
	}

	[Fact]
	public void SlidersChangeTheVolumesAtOnceAndTheSavedValuesComeBack()
	{
		Menu();
		Host.Click(MenuScene.scroll.mainMenu.settings);
		Host.Step();
		Settings settings = MenuScene.scroll.settings;
		settings.backgroundSound.Value = 0.5f;
		settings.SFXSound.Value = 0.25f;
		Host.Step();
		// Background volume is the slider value times 0.4 (0.5 × 0.4 = 0.2), while every effects
		// source takes the slider's 0.25 as is.
		Assert.Equal(0.5f * 0.4f, Scenes.music.backgroundSource.volume, 3);
		Assert.All(Scenes.sfx.GetComponents<AudioSource>(), s => Assert.Equal(0.25f, s.volume));
		Assert.Equal(0.5f, KeyLibrary.Instance.LoadBackgroundVolume());
		Assert.Equal(0.25f, KeyLibrary.Instance.LoadSFXVolume());

		// keepProgress keeps the saved values across the restart. The music range of 0.2 to 0.23
		// and sfx at 0.25 show they are read at startup, and the sliders and progress bars show
		// them again.
		Scenes.Restart(keepProgress: true);
		Host.Load("Splash");
		Host.Step();
		Assert.InRange(Scenes.music.backgroundSource.volume, 0.2f, 0.23f);
		Assert.Equal(0.25f, Scenes.sfx.volume);
		Host.Load("Menu");
		Host.Step();
		Host.Click(MenuScene.scroll.mainMenu.settings);
		Host.Step();
		Assert.Equal(0.5f, MenuScene.scroll.settings.backgroundSound.Value);
		Assert.Equal(0.25f, MenuScene.scroll.settings.SFXSound.Value);
		Assert.Equal(0.5f, MenuScene.scroll.settings.backgroundProgress.Value);
		Assert.Equal(0.25f, MenuScene.scroll.settings.SFXProgress.Value);
	}

	[Fact]
	public void StatsShowTheSavedNumbersAndCreditsStackByHeight()
	{
		Splash();
		KeyLibrary keys = KeyLibrary.Instance;
		keys.SaveHighScore(1200, 0);
		keys.SaveHighScore(800, 1);
		keys.SaveGamesPlayed(0, 4);
		keys.SaveTotalKills(37);
		keys.SaveTotalDiscipline(90);
		keys.SaveNinjasUsed(2, 5);
		keys.SavePowersUsed(1, 3);
		// The values are saved first and the game restarted with keepProgress, so the stats screen
		// reads them back from storage. Slot 1 games played was never saved, hence "0 Times".
		Scenes.Restart(keepProgress: true);
		Host.Load("Splash");
		Host.Step();
		Host.Load("Menu");
		Host.Step();
		Host.Click(MenuScene.scroll.mainMenu.stats);
		Host.Step();
		Stats stats = MenuScene.scroll.stats;
		Assert.Equal(new[] { "1200", "4 Times", "800", "0 Times", "90", "37" },
			new[] { stats.centerHighScore, stats.centerGamesPlayed, stats.bottomHighScore, stats.bottomGamesPlayed, stats.totalDicipline, stats.totalKills }.Select(t => t.text));
		Assert.Equal("X 5", stats.ninjas[2].text);
		Assert.Equal("X 3", stats.powers[1].text);
		// -50 - 500 = -550 for statText[5], and -550 - 150 - 100 - 180 = -980 for
		// statObjectNinjas[1].
		Assert.Equal(-50 - 500, stats.statText[5].transform.localPosition.y);
		Assert.Equal(-550 - 150 - 100 - 180, stats.statObjectNinjas[1].transform.localPosition.y);

		Host.Click(MenuScene.scroll.mainMenu.credits);
		Host.Step();
		Assert.Equal(new float[] { -100, -200, -400 }, MenuScene.scroll.credits.content.Select(c => c.transform.localPosition.y));
	}

	[Fact]
	public void FacebookLeaderEntryShowsNamesScoreAndPictureOrTheDefault()
	{
		Splash();
		FacebookLeaderContent entry = null;
		Host.Build(() =>
		{
			entry = Make.Add<FacebookLeaderContent>("Entry");
			entry.firstNameTextMesh = Make.Text("First", entry.gameObject);
			entry.lastNameTextMesh = Make.Text("Last", entry.gameObject);
			entry.scoreTextMesh = Make.Text("Score", entry.gameObject);
			entry.imagePos = Make.Obj("Picture", entry.gameObject, 40, 0).transform;
		});
		// Assign writes names and score as text and adds the picture as a sprite child placed
		// exactly on imagePos.
		entry.Assign("Ann", "Lee", 420, new Texture2D(64, 64) { name = "ann" });
		Assert.Equal(new[] { "Ann", "Lee", "420" }, new[] { entry.firstNameTextMesh.text, entry.lastNameTextMesh.text, entry.scoreTextMesh.text });
		Assert.Equal("ann", entry.imagePos.GetChild(0).GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(entry.imagePos.position, entry.imagePos.GetChild(0).position);
		// A second Assign without a texture adds another child, at index 1, showing the default
		// user sprite; the earlier picture child stays.
		entry.Assign("Bo", "Li", 7, null);
		Assert.Equal("default user", entry.imagePos.GetChild(1).GetComponent<tk2dSprite>().CurrentSprite.name);
	}
}

static class ScrollChildren
{
	/// <summary>
	/// One tk2dUIItem per BackButton among the scroll's direct children, in child order.
	/// </summary>
	public static tk2dUIItem[] BackButtons(this Scroll scroll)
	{
		return scroll.ChildComponents<BackButton>().Select(b => b.GetComponent<tk2dUIItem>()).ToArray();
	}

	/// <summary>
	/// Looks only at the scroll's direct children, in order, and drops those without a T, so
	/// components further down are not found.
	/// </summary>
	public static T[] ChildComponents<T>(this Scroll scroll) where T : Component
	{
		return Enumerable.Range(0, scroll.transform.childCount).Select(i => scroll.transform.GetChild(i).GetComponent<T>()).Where(b => b != null).ToArray();
	}
}
