/*
 * Drives the play scene through pause and the in-game menu, the restart and exit questions, the
 * game over with its music, the season art and the audio in play. Each check reads the objects
 * PlayScene wires up, and afterwards what KeyLibrary and Wrapper hold. Most tests start through
 * PlayTests.Play and click through Host. They then wait with Host.RunUntil for the level name to
 * change or for an object to be destroyed, which Unity's object test reports as false.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Pause and the in-game menu, game over, the season look, and music and effects in play.</summary>
public class GameFlowTests
{
	/// <summary>
	/// Starts play with a saved high score of 100 in slot 0, adds the given score, then pauses.
	/// Callers pick a score above or below that 100 to control whether a new record gets saved.
	/// </summary>
	static void ScoreAndPause(int score)
	{
		PlayTests.Play(saved: keys => keys.SaveHighScore(100, 0));
		PlayScene.score.AddThiefScore(score);
		Host.Step();
		Host.Click(PlayScene.pause.pauseButton);
		Host.Step();
	}

	[Fact]
	public void PauseFreezesPlayAndShowsTheMenuUntilResumed()
	{
		PlayTests.Play();
		Ninja enemy = PlayTests.Enemy(270, 900);
		Host.Step();
		Host.Click(PlayScene.pause.pauseButton);
		Host.Step();
		Assert.True(PlayScene.menu.gameObject.activeSelf);
		Assert.False(PlayScene.pause.pauseButton.gameObject.activeSelf);
		Assert.False(PlayScene.mainHall.collider.enabled);
		// Position and game clock are taken after the pause has taken effect. A further
		// Host.Run(1) must change neither, and the spawner stays off.
		Vector3 frozen = enemy.transform.position;
		float clock = PlayScene.score.gameTime;
		Host.Run(1);
		Assert.Equal(frozen, enemy.transform.position);
		Assert.Equal(clock, PlayScene.score.gameTime);
		Assert.False(PlayScene.spawner.enabled);

		// After resume, a run of 0.5 is enough for the enemy placed at (270, 900) to leave its
		// frozen position, and the main hall's collider is on again.
		Host.Click(PlayScene.menu.resumeButton);
		Host.Run(0.5f);
		Assert.False(PlayScene.menu.gameObject.activeSelf);
		Assert.True(PlayScene.pause.pauseButton.gameObject.activeSelf);
		Assert.True(PlayScene.mainHall.collider.enabled);
		Assert.NotEqual(frozen, enemy.transform.position);
	}

	[Fact]
	public void RestartAsksFirstThenSavesTheGameAndReloadsTheLevel()
	{
		// 2500 beats the saved 100, so confirming the restart must write it as the new high score.
		ScoreAndPause(2500);
		Host.Click(PlayScene.menu.restartButton);
		Host.Step();
		// Restart first swaps itself for the yes/no question; No puts the restart button back
		// without leaving.
		Assert.True(PlayScene.menu.yesButton.gameObject.activeSelf);
		Assert.False(PlayScene.menu.restartButton.gameObject.activeSelf);
		Host.Click(PlayScene.menu.noButton);
		Host.Step();
		Assert.True(PlayScene.menu.restartButton.gameObject.activeSelf);

		ScoreController before = PlayScene.score;
		Host.Click(PlayScene.menu.restartButton);
		Host.Step();
		Host.Click(PlayScene.menu.yesButton);
		// These reads follow the Yes click with no step in between, so the saving has to happen in
		// the click itself, before the reload.
		Assert.Equal(2500, KeyLibrary.Instance.LoadHighScore(0));
		Assert.Equal(2, KeyLibrary.Instance.LoadDiscipline());
		Assert.Equal(1, KeyLibrary.Instance.LoadGamesPlayed(0));
		// before is the old scene's ScoreController; it reads as false once destroyed, which marks
		// the reload, and the new ScoreController.Instance starts at 0.
		Assert.True(Host.RunUntil(() => !before, 3));
		Host.Step();
		Assert.Equal("Center", Application.loadedLevelName);
		Assert.Equal(0, ScoreController.Instance.CurrentScore);
	}

	[Fact]
	public void ExitAsksFirstThenSavesAndLoadsTheMenu()
	{
		ScoreAndPause(50);
		Host.Click(PlayScene.menu.exitButton);
		Host.Step();
		Host.Click(PlayScene.menu.yesButton);
		// 50 is below the saved 100, so leaving keeps the high score at 100.
		Assert.Equal(100, KeyLibrary.Instance.LoadHighScore(0));
		Assert.Equal(1, Wrapper.Instance.Discipline);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Menu", 3));
	}

	static void DownAllBuildings()
	{
		foreach (TempleUIITemReceiver building in new[] { PlayScene.mainHall, PlayScene.pagoda, PlayScene.trainingHall })
			building.GetComponentInChildren<BuildingHealth>().health = 0;
	}

	/// <summary>Steps into the game over: its clip plays once, and the over music starts after the delay.</summary>
	static void GameOverMusic(AudioClip clip, float delay)
	{
		// Index 1 is the game-over source on GameAudio; index 0 carries the in-game playlist read
		// by the music test.
		AudioSource over = GameAudio.Instance.GetComponents<AudioSource>()[1];
		Assert.True(Host.RunUntil(() => over.isPlaying, 1));
		// isPlaying turning true marks when the delayed start is set, and Time.time is recorded
		// then. AudioSource.time rising above 0 marks when the clip's playhead moves, which must
		// come between delay and delay + 0.05 later, e.g. 7.2 to 7.25 for victory.
		float scheduled = Time.time;
		Assert.True(Host.RunUntil(() => over.time > 0, 10));
		Assert.InRange(Time.time - scheduled, delay, delay + 0.05f);
		// Exactly one effects source may hold the clip, so it was started once.
		Assert.Single(Scenes.sfx.GetComponents<AudioSource>(), s => s.clip == clip);
	}

	[Fact]
	public void AllBuildingsDownEndsTheGameWithScoreDisciplineAndANewHighScore()
	{
		PlayTests.Play();
		PlayScene.score.AddThiefScore(3500);
		Ninja enemy = PlayTests.Enemy(270, 900);
		DownAllBuildings();
		// With only the main hall back at 1 health the game must not end: one standing building
		// keeps play going.
		PlayScene.mainHall.GetComponentInChildren<BuildingHealth>().health = 1;
		Host.Run(0.5f);
		Assert.False(PlayScene.complete.gameComplete);
		DownAllBuildings();
		// This test saves no high score before play, so 3500 is a new record and victory is
		// expected with its 7.2 delay; the defeat test expects 5.8.
		GameOverMusic(Scenes.audioLibrary.victory, 7.2f);
		Assert.True(PlayScene.complete.gameComplete);
		Assert.True(PlayScene.gameCompleteObject.activeSelf);
		Assert.False(PlayScene.powers.gameObject.activeSelf);
		Assert.False(PlayScene.spawner.enabled);
		// Game over freezes the remaining enemy as pause does: a further run of 2 leaves it in
		// place.
		Vector3 frozen = enemy.transform.position;
		Host.Run(2);
		Assert.Equal(frozen, enemy.transform.position);
		Assert.Equal("3500", PlayScene.overScore.scoreText.text);
		// Discipline shows as "X" plus the count, and the same 3 is what Wrapper holds once back
		// in the menu.
		Assert.Equal("X3", PlayScene.overScore.disciplineText.text);
		Assert.True(PlayScene.overScore.highScoreText.gameObject.activeSelf);
		Assert.Equal(3500, KeyLibrary.Instance.LoadHighScore(0));

		Host.Click(PlayScene.complete.mainMenu);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Menu", 3));
		Assert.Equal(3, Wrapper.Instance.Discipline);
	}

	[Fact]
	public void GameOverWithoutANewHighScorePlaysDefeatAndPlayAgainReloads()
	{
		// A saved record of 100000 keeps 20 from being a new high score, so defeat plays and the
		// new-high-score text stays hidden.
		PlayTests.Play(saved: keys => keys.SaveHighScore(100000, 0));
		PlayScene.score.AddThiefScore(20);
		DownAllBuildings();
		GameOverMusic(Scenes.audioLibrary.defeat, 5.8f);
		Assert.False(PlayScene.overScore.highScoreText.gameObject.activeSelf);
		GameCompleteController before = PlayScene.complete;
		Host.Click(PlayScene.complete.playAgain);
		// Play Again reloads Center: the old GameCompleteController is destroyed, and one game is
		// counted in slot 0.
		Assert.True(Host.RunUntil(() => !before, 3));
		Assert.Equal("Center", Application.loadedLevelName);
		Assert.Equal(1, KeyLibrary.Instance.LoadGamesPlayed(0));
	}

	[Fact]
	public void TheChosenSeasonPicksLevelGroundTreesAndEnemyBandanas()
	{
		// Winter is both passed as the season and saved as the last season.
		PlayTests.Play(season: (int)Level.Winter, saved: keys => keys.SaveLastSeason((int)Level.Winter));
		// Season prefabs are instantiated under their holders, hence the "(Clone)" suffix on the
		// child names.
		Assert.Equal("Winter Level(Clone)", PlayScene.level.transform.GetChild(0).name);
		Assert.Equal(new[] { "Winter Ground(Clone)", "Winter Background(Clone)" }, Enumerable.Range(0, 2).Select(i => PlayScene.ground.transform.GetChild(i).name));
		Assert.StartsWith("Winter Tree 0", PlayScene.tree.GetComponent<tk2dSprite>().CurrentSprite.name);
		Host.Run(6);
		// The tree starts at x 300, and its layer has speed 100 with Complete at x -260 and Reset
		// at x 800. An x between 700 and 800 after a run of 6 fits the tree having passed Complete
		// and been put back at Reset: 300 − 560 = −260, then 40 more gives 760.
		Assert.InRange(PlayScene.tree.transform.position.x, 700, 800);
		Assert.InRange(PlayScene.tree.transform.position.y, 760, 780);
		Ninja enemy = PlayTests.Enemy(270, 900);
		Host.Step();
		Assert.StartsWith("E_W", enemy.GetComponentInChildren<BandanaColor>().animator.CurrentClip.name);
	}

	[Fact]
	public void MenuMusicFadesInPlayAndTheInGamePlaylistAdvances()
	{
		Scenes.Restart();
		Host.Load("Splash");
		Host.Run(0.5f);
		AudioSource menuMusic = Scenes.music.backgroundSource;
		Assert.True(menuMusic.isPlaying);
		// The menu music volume must sit just above 0.4; the slider test shows background volume
		// as the setting times 0.4.
		Assert.InRange(menuMusic.volume, 0.4f, 0.43f);
		Host.Load("Center");
		PlayScene.spawner.f_waitTime = 1000;
		Host.Run(1);
		Assert.False(menuMusic.isPlaying);
		// Entering play stops the menu music and leaves its volume at 0.
		Assert.Equal(0, menuMusic.volume);
		AudioSource[] game = GameAudio.Instance.GetComponents<AudioSource>();
		// game[0] carries the playlist: slowInto first, slow01 after a run of 2.1, slow02 after 2
		// more.
		Assert.Equal(Scenes.audioLibrary.slowInto, game[0].clip);
		Host.Run(2.1f);
		Assert.Equal(Scenes.audioLibrary.slow01, game[0].clip);
		Host.Run(2);
		Assert.Equal(Scenes.audioLibrary.slow02, game[0].clip);

		Host.Click(PlayScene.pause.pauseButton);
		Host.Step();
		Host.Click(PlayScene.menu.exitButton);
		Host.Step();
		Host.Click(PlayScene.menu.yesButton);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Menu", 3));
		Host.Run(1);
		Assert.True(menuMusic.isPlaying);
		Assert.True(menuMusic.volume >= 0.4f);
		// Back in the menu the menu music plays again at 0.4 or more, and GameAudio has been
		// destroyed with the play scene.
		Assert.False(GameAudio.Instance);
	}

	[Fact]
	public void EffectsPlayOnAFreeSourceAtTheirCategoryVolumeAndDropWhenAllAreBusy()
	{
		Scenes.Restart();
		Host.Load("Splash");
		Host.Step();
		SFXController sfx = Scenes.sfx;
		sfx.AdjustVolume(0.5f);
		AudioSource[] sources = sfx.GetComponents<AudioSource>();
		sfx.Play_BuildingHit01();
		Assert.Equal(Scenes.audioLibrary.buildingHit01, sources[0].clip);
		// Setting 0.5, times 1.5 for the building hit, times 0.4, gives 0.3, compared to three
		// decimals.
		Assert.Equal(0.5f * 1.5f * 0.4f, sources[0].volume, 3);
		sfx.Play_SlashHit();
		// The slash hit takes the next source: 0.5 × 0.25 × 0.4 = 0.05.
		Assert.Equal(0.5f * 0.25f * 0.4f, sources[1].volume, 3);
		sfx.Play_Smoke();
		sfx.Play_Purchase();
		sfx.Play_Explosion();
		// With the earlier effects still playing no source is free, so the explosion is dropped
		// rather than replacing one. After a run of 2.1 sources[0] is free again and takes it.
		Assert.DoesNotContain(sources, s => s.clip == Scenes.audioLibrary.explosion);
		Host.Run(2.1f);
		sfx.Play_Explosion();
		Assert.Equal(Scenes.audioLibrary.explosion, sources[0].clip);
	}
}
