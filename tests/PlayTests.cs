/*
 * Drives whole play sessions through Host's pointer, step and run helpers, and checks the results
 * in the objects PlayScene exposes. Play goes through Splash, sets the game mode and season on
 * Wrapper, loads the level, and lets the caller configure the spawner before the first step. Enemy
 * and Flick build the two inputs most tests need: an enemy heading for MainHall, and a drag that
 * launches a ninja from a building. These helpers are public and static, so PowerTests and
 * RulesTests reuse them.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Core play in the Center and Bottom scenes: waves, buildings, flicks and score.</summary>
public class PlayTests
{
	/// <summary>
	/// Screen point of the main hall. Enemy aims every enemy it builds at this point, and the
	/// flicks in these tests start from it.
	/// </summary>
	public static readonly Vector2 MainHall = new Vector2(270, 480);

	/// <summary>Splash (where saved may save progress first), then the play level; waves sets the spawner up
	/// before its first frame, else it is held back.</summary>
	public static void Play(string level = "Center", System.Action<SpawnManager> waves = null, int season = 0, System.Action<KeyLibrary> saved = null)
	{
		Scenes.Restart();
		Host.Load("Splash");
		Host.Step();
		// The saved callback runs after Splash has had one step. Progress written there is in
		// KeyLibrary before the play level loads.
		if (saved != null) saved(KeyLibrary.Instance);
		// Center maps to game mode 0 and any other level name to 1, so "Bottom" plays as mode 1.
		Wrapper.Instance.CurrentGameMode = level == "Center" ? 0 : 1;
		Wrapper.Instance.CurrentLevel = season;
		Host.Load(level);
		// Without a waves callback, the first wave's wait is set to 1000 so waves stay held back.
		// A callback replaces this, and it runs before the step below so its values apply from the
		// spawner's first frame.
		if (waves == null) PlayScene.spawner.f_waitTime = 1000;
		else waves(PlayScene.spawner);
		Host.Step();
	}

	public static List<Ninja> Enemies()
	{
		// Every Ninja in the scene, including ninjas launched by flicks, filtered down to those
		// flagged as enemies.
		return ((Ninja[])Object.FindObjectsOfType(typeof(Ninja))).Where(n => n.b_isEnemy).ToList();
	}

	/// <summary>An enemy as SpawnManager makes one, walking towards the main hall.</summary>
	public static Ninja Enemy(float x, float y, int health = 1)
	{
		// Uses the spawner's prefab 0. The direction is the unit vector from the spawn point to
		// MainHall: from (270, 650) it is (0, -170) normalised, which is (0, -1).
		GameObject go = (GameObject)Object.Instantiate(PlayScene.spawner.g_ninjaPrefabs[0], new Vector3(x, y, 0), Quaternion.identity);
		Ninja enemy = go.GetComponent<Ninja>();
		enemy.InitEnemyNinja((MainHall - new Vector2(x, y)).normalized, health, 0, MainHall);
		// Parented to the ninja layer, like spawned enemies.
		enemy.transform.parent = PlayScene.ninjaLayer.transform;
		return enemy;
	}

	/// <summary>A flick on a building, with the mouse or a finger: down, a short drag, up.</summary>
	public static void Flick(Vector2 from, Vector2 direction, bool touch = false)
	{
		Host.PointerDown(from, touch);
		Host.Step();
		// The drag ends 100 units along direction: (0, 1) from MainHall moves the pointer to (270,
		// 580). Three steps pass between the move and the release.
		Host.PointerMove(from + direction * 100);
		Host.Step();
		Host.Step();
		Host.Step();
		Host.PointerUp();
		Host.Step();
	}

	static float BuildingHealth(TempleUIITemReceiver building) { return building.GetComponentInChildren<BuildingHealth>().health; }

	[Fact]
	public void WavesOfEnemiesWalkToTheBuildingsAndDamageThem()
	{
		// The wave text already reads Wave 1 at 0.5 s, inside the 1 s wait, and enemies are
		// walking by 2.5 s.
		Play(waves: s => { s.f_waitTime = 1; s.f_waveTime = 6; s.f_slowestSpawnTime = 0.5f; });
		Host.Run(0.5f);
		tk2dTextMesh wave = PlayScene.spawner.waveTextObject.GetComponent<tk2dTextMesh>();
		Assert.Equal("Wave\n1", wave.text);
		Host.Run(2);
		List<Ninja> walking = Enemies();
		Assert.NotEmpty(walking);
		Host.Step();
		Arrow[] arrows = (Arrow[])Object.FindObjectsOfType(typeof(Arrow));
		// Every walking enemy except a thief must have an arrow targeting it. Enemies destroyed
		// since the list was taken fail the e check and are skipped.
		Assert.All(walking.Where(e => e && !(e is Thief)), e => Assert.Contains(arrows, a => a.target == e.gameObject));

		// Spawned at y 1300, above the screen. Its arrow is pinned at y 960, follows the enemy's
		// x, and shows its health.
		Ninja above = Enemy(400, 1300, 2);
		Host.Step();
		Host.Step();
		Arrow arrow = ((Arrow[])Object.FindObjectsOfType(typeof(Arrow))).Single(a => a.target == above.gameObject);
		tk2dTextMesh health = arrow.GetComponentInChildren<tk2dTextMesh>();
		Assert.Equal(960, arrow.transform.position.y);
		Assert.Equal(above.transform.position.x, arrow.transform.position.x, 2);
		Assert.Equal("2", health.text);
		float x = arrow.transform.position.x;
		Host.Run(1);
		Assert.Equal(960, arrow.transform.position.y);
		Assert.Equal(above.transform.position.x, arrow.transform.position.x, 2);
		// The enemy walks from x 400 toward x 270, so after 1 s the arrow's x has dropped by more
		// than 5.
		Assert.True(arrow.transform.position.x < x - 5);
		above.StraightDamage(1);
		Host.Step();
		Assert.Equal("1", health.text);
		above.StraightDamage(1);
		// Two points of straight damage on health 2 kill the enemy, and its arrow must be gone
		// within 5 s.
		Assert.True(Host.RunUntil(() => !arrow, 5));
		// The second wave's text shows for a second between waves, before or after the first hit.
		System.Func<bool> secondWaveShown = () => PlayScene.spawner.waveTextObject != null && PlayScene.spawner.waveTextObject.GetComponent<WaveIndicator>().waveCount == 2;
		bool secondWave = false;
		TempleUIITemReceiver[] buildings = { PlayScene.mainHall, PlayScene.pagoda, PlayScene.trainingHall };
		Assert.True(Host.RunUntil(() =>
		{
			// The second wave's text can appear and vanish before any building is hit, so it is
			// checked on every frame of this wait.
			secondWave |= secondWaveShown();
			return buildings.Any(b => BuildingHealth(b) < 3);
		}, 30));
		// The first building below health 3 must show its _2Health sprite one step later.
		TempleUIITemReceiver hit = buildings.First(b => BuildingHealth(b) < 3);
		Host.Step();
		Assert.EndsWith("_2Health", hit.GetComponent<tk2dSprite>().CurrentSprite.name);
		// If the second wave's text was not seen during the wait, it must appear within 30 more
		// seconds.
		Assert.True(secondWave || Host.RunUntil(secondWaveShown, 30));
	}

	[Fact]
	public void LastStandSpawnsEnemiesFromAboveOnly()
	{
		// With a fixed 0.2 s spawn time, 400 steps must yield more than five enemies.
		Play("Bottom", waves: s => { s.f_waitTime = 0.1f; s.f_slowestSpawnTime = 0.2f; s.f_fastestSpawnTime = 0.2f; });
		var first = new Dictionary<Ninja, float>();
		for (int i = 0; i < 400; i++)
		{
			Host.Step();
			// Each enemy's y is recorded on the first step it is seen, and every one must be at or
			// above Scenes.CenterY.
			foreach (Ninja n in Enemies()) if (!first.ContainsKey(n)) first[n] = n.transform.position.y;
		}
		Assert.True(first.Count > 5);
		Assert.All(first.Values, y => Assert.True(y >= Scenes.CenterY - 0.01f));
	}

	[Fact]
	public void AFlickSendsANinjaThatKillsEnemiesForScoreWithTheKillMultiplier()
	{
		Play();
		// Two enemies sit straight above the main hall, 170 and 420 units away. They are flicked
		// at twice, once with the mouse and once by touch.
		Ninja near = Enemy(270, 650), far = Enemy(270, 900);
		Flick(MainHall, new Vector2(0, 1));
		Host.Run(0.1f);
		Flick(MainHall, new Vector2(0, 1), touch: true);
		Assert.True(Host.RunUntil(() => !near && !far, 5));

		// The first kill scores 100 and the second 200, for 300 in total. Both floating texts are
		// still present at this point.
		Assert.Equal(100 + 200, PlayScene.score.CurrentScore);
		Assert.Equal(new[] { "100", "200" }, ((FloatingText[])Object.FindObjectsOfType(typeof(FloatingText))).Select(t => t.GetComponent<tk2dTextMesh>().text).OrderBy(t => t));
		// A score of 300 is under a thousand, yet it earns 1 discipline. Both flicks count as
		// Basic ninjas used, and both kills are counted.
		Assert.Equal(1, PlayScene.score.DisciplineEarned);
		Assert.Equal(2, Wrapper.Instance.ninjasUsed[(int)GlobalConfig.NINJA_TYPES.Basic]);
		Assert.Equal(2, Wrapper.Instance.totalKills);
		Host.Run(3);
		// After 3 s the score text shows the total, and the floating texts have gone.
		Assert.Equal("Score:300", PlayScene.score.scoreMesh.text);
		Assert.Empty((FloatingText[])Object.FindObjectsOfType(typeof(FloatingText)));
	}

	[Fact]
	public void ThievesAppearAndPayTheirLootWhenCaught()
	{
		// Waves are held back while a thief spawns every 0.2 s.
		Play(waves: s => { s.f_waitTime = 1000; s.v_thiefSpawnTime = new Vector2(0.2f, 0.2f); });
		Host.Run(0.5f);
		Assert.NotEmpty((Thief[])Object.FindObjectsOfType(typeof(Thief)));

		GameObject caught = (GameObject)Object.Instantiate(PlayScene.spawner.g_ninjaPrefabs[4], new Vector3(270, 700, 0), Quaternion.identity);
		caught.GetComponent<Thief>().InitEnemyNinja(new Vector2(0, -1), 1);
		// Prefab 4 carries Thief. Both show times are set to 10, so it stays until the flicked
		// ninja reaches it.
		caught.GetComponent<Thief>().f_MinShowTime = caught.GetComponent<Thief>().f_MaxShowTime = 10;
		Flick(MainHall, new Vector2(0, 1));
		Assert.True(Host.RunUntil(() => !caught, 5));
		// Catching the thief adds 2500 to the score and shows that amount as floating text.
		Assert.Equal(2500, PlayScene.score.CurrentScore);
		Assert.Contains((FloatingText[])Object.FindObjectsOfType(typeof(FloatingText)), t => t.GetComponent<tk2dTextMesh>().text == "2500");
	}
}

