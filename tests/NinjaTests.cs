/*
 * Starts play and checks the ninja selection on the main hall and what each ninja type does to
 * enemies placed with PlayTests.Enemy. Results are read mostly from the score and from enemies
 * being destroyed. Send spawns a ninja straight from the prefabs PlayScene built, skipping the
 * flick. The tuning set in PlayScene.Common (splash, seek and teleport ranges, thrown objects)
 * therefore decides which enemy positions count as in reach here.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The ninja selection on the main hall and what each ninja type does.</summary>
public class NinjaTests
{
	/// <summary>
	/// Instantiates the prefab at (x, y), aims it straight up and parents it under the ninja layer;
	/// the default (270, 480) is the main hall's position.
	/// </summary>
	static Ninja Send(GlobalConfig.NINJA_TYPES type, float x = 270, float y = 480)
	{
		GameObject go = (GameObject)Object.Instantiate(PlayScene.prefabs[type], new Vector3(x, y, 0), Quaternion.identity);
		go.GetComponent<Ninja>().FlickedSetDirection(new Vector2(0, 1));
		go.transform.parent = PlayScene.ninjaLayer.transform;
		return go.GetComponent<Ninja>();
	}

	[Fact]
	public void HoldOnTheMainHallOffersTheUnlockedNinjasWhilePlayWaitsAndChangesTheNextFlick()
	{
		PlayTests.Play();
		// Unlocking slot 0 shows selectItems[1] but not selectItems[2], since the selection order
		// begins at item 1.
		Wrapper.Instance.unlockedNinjas[0] = 1;
		Ninja enemy = PlayTests.Enemy(500, 900);
		Host.PointerDown(PlayTests.MainHall);
		Host.Run(0.6f);
		Assert.True(PlayScene.selection.activeSelf);
		Assert.True(PlayScene.selectItems[1].gameObject.activeSelf);
		Assert.False(PlayScene.selectItems[2].gameObject.activeSelf);
		// While the selection is open the spawner and the enemy are disabled, and the enemy stays
		// in place.
		Assert.False(PlayScene.spawner.enabled);
		Assert.False(enemy.enabled);
		Vector3 frozen = enemy.transform.position;
		Host.PointerMove(PlayScene.selectItems[1].transform.position);
		Host.Run(0.2f);
		Assert.Equal(frozen, enemy.transform.position);
		Host.PointerUp();
		Host.Run(0.1f);
		Assert.False(PlayScene.selection.activeSelf);
		Assert.True(enemy.enabled);
		Assert.Equal(GlobalConfig.NINJA_TYPES.Katana, GlobalConfig.GC_Spawn_Type);

		PlayTests.Flick(PlayTests.MainHall, new Vector2(0, 1));
		Assert.Single((Katana[])Object.FindObjectsOfType(typeof(Katana)));
		Assert.Equal(1, Wrapper.Instance.ninjasUsed[(int)GlobalConfig.NINJA_TYPES.Katana]);
	}

	[Fact]
	public void KatanaDealsDoubleDamageWhereABasicNinjaDealsOne()
	{
		PlayTests.Play();
		// Both enemies have 2 health: the katana kills its target, while the basic ninja leaves
		// the other at 1.
		Ninja tough = PlayTests.Enemy(270, 700, 2), other = PlayTests.Enemy(400, 700, 2);
		Send(GlobalConfig.NINJA_TYPES.Katana);
		Send(GlobalConfig.NINJA_TYPES.Basic, 400);
		Assert.True(Host.RunUntil(() => !tough, 5));
		Host.Run(1);
		Assert.True(other);
		Assert.Equal(1, other.i_enemyHealth);
		Assert.Equal(200, PlayScene.score.CurrentScore);
	}

	[Fact]
	public void TessenDamagesTheEnemiesAroundItsTarget()
	{
		PlayTests.Play();
		// With a splash radius of 80, beside (50 from target) is hit and away (200 off) is not.
		Ninja target = PlayTests.Enemy(270, 700), beside = PlayTests.Enemy(320, 700), away = PlayTests.Enemy(470, 700);
		Send(GlobalConfig.NINJA_TYPES.Tessen);
		Assert.True(Host.RunUntil(() => !target && !beside, 3));
		Assert.True(away);
		Assert.Equal(100 + 200, PlayScene.score.CurrentScore);
	}

	[Fact]
	public void SeekerTurnsTowardsAnEnemyOffItsPath()
	{
		PlayTests.Play();
		// From (270, 480) the enemy at (420, 750) is about 309 away, within the seek range of 400,
		// yet off the straight upward path.
		Ninja aside = PlayTests.Enemy(420, 750);
		Send(GlobalConfig.NINJA_TYPES.Manriki);
		Assert.True(Host.RunUntil(() => !aside, 3));
		Assert.Equal(100, PlayScene.score.CurrentScore);
	}

	[Fact]
	public void BomberDropsBombsThatExplodeWhenItVanishes()
	{
		PlayTests.Play();
		Ninja bomber = Send(GlobalConfig.NINJA_TYPES.Bomber);
		// After a run of 1.6 exactly one bomb has been dropped; the enemy then goes 60 ahead of
		// the bomber.
		Host.Run(1.6f);
		Assert.Single((Bomb[])Object.FindObjectsOfType(typeof(Bomb)));
		PlayTests.Enemy(270, bomber.transform.position.y + 60);
		Assert.True(Host.RunUntil(() => !bomber, 5));
		Host.Step();
		Assert.Empty((Bomb[])Object.FindObjectsOfType(typeof(Bomb)));
		// Only the Explosion prefab carries ExplosionSFX, so finding one means a bomb went off.
		Assert.NotEmpty((ExplosionSFX[])Object.FindObjectsOfType(typeof(ExplosionSFX)));
	}

	[Fact]
	public void RangedNinjasThrowAtEnemiesInSightAndFukiyaTurnsToItsTarget()
	{
		PlayTests.Play();
		foreach (GlobalConfig.NINJA_TYPES type in new[] { GlobalConfig.NINJA_TYPES.Shuriken, GlobalConfig.NINJA_TYPES.Fukiya })
		{
			Ninja enemy = PlayTests.Enemy(270, 800);
			Ninja thrower = Send(type);
			Assert.True(Host.RunUntil(() => !enemy, 5));
			// The enemy sits at y 800 and the thrower starts at 480; a kill while the thrower is
			// still below 650 means it was hit from range.
			Assert.True(thrower.transform.position.y < 650);
			Host.Run(2);
		}

		Ninja aside = PlayTests.Enemy(440, 680);
		Ninja fukiya = Send(GlobalConfig.NINJA_TYPES.Fukiya);
		// The Fukiya prefab holds exactly one thrown child, so Single finds it.
		SpecialWeapon dart = Enumerable.Range(0, fukiya.transform.childCount).Select(i => fukiya.transform.GetChild(i).GetComponent<SpecialWeapon>()).Single(w => w != null);
		Assert.True(Host.RunUntil(() => dart.gameObject.activeSelf, 2));
		Assert.True(Host.RunUntil(() => !dart, 2));
		Assert.Equal(0, aside.i_enemyHealth);
	}

	[Fact]
	public void EliteTeleportsFromItsTargetToTheNext()
	{
		PlayTests.Play();
		// The second enemy is about 164 from the first (130 across, 100 up), within the teleport
		// radius of 300.
		Ninja[] chain = { PlayTests.Enemy(270, 700), PlayTests.Enemy(400, 800) };
		Send(GlobalConfig.NINJA_TYPES.Elite);
		Assert.True(Host.RunUntil(() => chain.All(n => !n), 3));
		Assert.Equal(100 + 200, PlayScene.score.CurrentScore);
	}
}
