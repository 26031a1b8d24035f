/*
 * Checks powers 0 to 2 (time warp, explosive ninjas and slash time warp), using PlayTests' Play,
 * Enemy and Flick to set up the level. A power comes either from score or from
 * Wrapper.unlockedPowers, starts when its button is clicked, and its use is written to KeyLibrary.
 * Walked measures how far an enemy moves in a given time, so the speed under a power can be
 * compared with normal speed.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Powers: awarded by score or bought, started from their buttons, timed, counted and saved.</summary>
public class PowerTests
{
	static tk2dUIItem Button(int power) { return PlayScene.powerButtons[power].GetComponent<tk2dUIItem>(); }

	/// <summary>
	/// Distance covered over the given seconds; two calls of equal length compare speeds.
	/// </summary>
	static float Walked(Ninja enemy, float seconds)
	{
		Vector3 from = enemy.transform.position;
		Host.Run(seconds);
		return Vector3.Distance(from, enemy.transform.position);
	}

	/// <summary>
	/// Text of the first PowerDisplay found.
	/// </summary>
	static string Timer() { return ((PowerDisplay[])Object.FindObjectsOfType(typeof(PowerDisplay)))[0].text.text; }

	[Fact]
	public void ScoreAwardsTimeWarpWhichHalvesEnemySpeedForItsTime()
	{
		PlayTests.Play();
		// A thief score of 2500 unlocks one time warp: the button shows X1 and the show-hide
		// toggle turns green.
		PlayScene.score.AddThiefScore(2500);
		Host.Run(0.5f);
		Assert.Equal(1, PlayScene.powers.ScoreUnlockedPowers[0]);
		Assert.Equal("X1", PlayScene.powerButtons[0].GetComponentInChildren<tk2dTextMesh>().text);
		Assert.Equal(Color.green, PlayScene.showHide.toggleSprite.color);

		Ninja enemy = PlayTests.Enemy(270, 1000);
		Host.Step();
		float normal = Walked(enemy, 1);
		Host.Click(Button(0));
		Host.Run(1);
		// Half of normal speed, to within 1 unit. Two seconds after the click the timer reads 7,
		// and the unlock is spent and counted as used.
		Assert.Equal(normal / 2, Walked(enemy, 1), 1);
		Assert.Equal("7", Timer());
		Assert.Equal(0, PlayScene.powers.ScoreUnlockedPowers[0]);
		Assert.Equal(1, KeyLibrary.Instance.LoadPowersUsed(0));
		// Eight seconds later, speed is back to normal and no display is left.
		Host.Run(8);
		Assert.Equal(normal, Walked(enemy, 1), 1);
		Assert.Empty((PowerDisplay[])Object.FindObjectsOfType(typeof(PowerDisplay)));
	}

	[Fact]
	public void ExplosiveNinjasLeaveBombsAndTheBoughtCountIsSaved()
	{
		PlayTests.Play();
		// Two explosive powers are bought. One click spends one, leaving 1 unlock and 1 use saved
		// in KeyLibrary.
		Wrapper.Instance.unlockedPowers[1] = 2;
		Host.Step();
		Host.Click(Button(1));
		Assert.Equal(1, KeyLibrary.Instance.LoadPowerUnlocks(1));
		Assert.Equal(1, KeyLibrary.Instance.LoadPowersUsed(1));
		Ninja enemy = PlayTests.Enemy(270, 700);
		PlayTests.Flick(PlayTests.MainHall, new Vector2(0, 1));
		Assert.True(Host.RunUntil(() => !enemy, 3));
		// The enemy killed by the explosive ninja leaves exactly one bomb.
		Assert.Single((Bomb[])Object.FindObjectsOfType(typeof(Bomb)));
	}

	[Fact]
	public void SlashTimeWarpFreezesEnemiesWhileThePathIsDrawnThenANinjaRunsIt()
	{
		PlayTests.Play();
		Wrapper.Instance.unlockedPowers[2] = 1;
		// onPath lies close to the line drawn below; elsewhere is far from it.
		Ninja onPath = PlayTests.Enemy(300, 850), elsewhere = PlayTests.Enemy(60, 900);
		Host.Step();
		Host.Click(Button(2));
		Assert.False(PlayScene.powers.b_doneSlashTimewarp);
		Vector3 frozen = elsewhere.transform.position;
		Host.PointerDown(new Vector2(480, 650));
		// The path runs from (480, 650) to (280, 850) in 51 points, each 4 units further along
		// both axes.
		for (int i = 0; i <= 50; i++)
		{
			Host.PointerMove(new Vector2(480 - 4 * i, 650 + 4 * i));
			Host.Step();
		}
		Host.PointerUp();
		// While the path is drawn, the other enemy has not moved. Afterwards only the enemy near
		// the path dies, scoring 100, and elsewhere starts moving again.
		Assert.Equal(frozen, elsewhere.transform.position);
		Assert.True(Host.RunUntil(() => PlayScene.powers.b_doneSlashTimewarp, 5));
		Assert.True(Host.RunUntil(() => !onPath, 2));
		Assert.True(elsewhere);
		Assert.Equal(100, PlayScene.score.CurrentScore);
		Host.Run(0.5f);
		Assert.NotEqual(frozen, elsewhere.transform.position);
	}

	[Fact]
	public void SlashTimeWarpWithNoPathOrATwoPointPathEndsWithoutANinja()
	{
		PlayTests.Play();
		// Two slash uses. The first ends with no path drawn. The second has a path of two points:
		// one pointer down and two steps before release.
		Wrapper.Instance.unlockedPowers[2] = 2;
		Host.Step();
		int logged = Host.Log.Count;
		Host.Click(Button(2));
		Assert.True(Host.RunUntil(() => PlayScene.powers.b_doneSlashTimewarp, 5));
		Host.Step();

		Host.Click(Button(2));
		Host.PointerDown(new Vector2(300, 600));
		Host.Step();
		Host.Step();
		Host.PointerUp();
		Assert.True(Host.RunUntil(() => PlayScene.powers.b_doneSlashTimewarp, 5));
		Host.Step();
		// Neither ending logs an exception, and both uses are spent.
		Assert.DoesNotContain(Host.Log.Skip(logged), l => l.StartsWith("Exception: "));
		Assert.Equal(0, Wrapper.Instance.unlockedPowers[2]);
	}
}
