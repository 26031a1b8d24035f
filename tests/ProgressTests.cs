/*
 * Writes progress through both Wrapper and KeyLibrary, then restarts with keepProgress and checks
 * that a new Wrapper instance reads every value back. Purchases spend Discipline, while
 * totalDiscipline keeps the full amount added. So 5000, less 1000, less 4 × 100, less 500, leaves
 * 3100.
 */
using System;
using StandIn;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void ProgressSavedThroughWrapperAndKeyLibraryComesBackAfterARestart()
	{
		Scenes.Restart();
		Host.Load("Splash");
		Wrapper wrapper = Wrapper.Instance;
		KeyLibrary keys = KeyLibrary.Instance;
		wrapper.AddDiscipline(5000);
		// Id 12 unlocks ninja 2, id 101 adds four of power 1, and id 1002 unlocks level 2; these
		// match the arrays checked after the restart.
		wrapper.PurchaseContent(12, 1000, 1);
		wrapper.PurchaseContent(101, 100, 4);
		wrapper.PurchaseContent(1002, 500, 1);
		// The high score goes to index 1 and the games played to index 0.
		keys.SaveHighScore(900, 1);
		keys.SaveGamesPlayed(0, 3);
		keys.SaveTotalKills(42);
		keys.SaveNinjasUsed(3, 7);
		keys.SavePowersUsed(2, 5);
		keys.SaveBackgroundVolume(0.3f);
		keys.SaveSFXVolume(0.6f);
		keys.SaveLastSeason((int)Level.Winter);
		keys.SaveTutorialComplete();
		DateTime invite = new DateTime(2030, 5, 6, 7, 8, 9), share = new DateTime(2031, 1, 2, 3, 4, 5);
		keys.SaveInviteDate(invite);
		keys.SaveShareDate(share);
		keys.SaveInApp(new[] { 1, 0, 2 });

		Scenes.Restart(keepProgress: true);
		Host.Load("Splash");

		Wrapper again = Wrapper.Instance;
		// A different instance, so the values below are read back from saved data rather than kept
		// on the object.
		Assert.NotSame(wrapper, again);
		Assert.Equal(5000 - 1000 - 400 - 500, again.Discipline);
		Assert.Equal(5000, again.totalDiscipline);
		Assert.Equal(new[] { 0, 0, 1, 0, 0, 0, 0 }, again.unlockedNinjas);
		Assert.Equal(new[] { 0, 4, 0 }, again.unlockedPowers);
		Assert.Equal(new[] { 0, 0, 1 }, again.unlockedLevels);
		Assert.Equal(new[] { 0, 900 }, again.highScore);
		Assert.Equal(new[] { 3, 0 }, again.gamesPlayed);
		Assert.Equal(42, again.totalKills);
		Assert.Equal(7, again.ninjasUsed[3]);
		Assert.Equal(5, again.powersUsed[2]);
		Assert.Equal((int)Level.Winter, again.CurrentLevel);
		Assert.True(again.TutorialCompleted);
		Assert.Equal(invite, again.nextInviteDay);
		Assert.Equal(share, again.nextShareDay);
		Assert.Equal(0.3f, KeyLibrary.Instance.LoadBackgroundVolume());
		Assert.Equal(0.6f, KeyLibrary.Instance.LoadSFXVolume());
		Assert.Equal(2, KeyLibrary.Instance.LoadInApp(2));
	}
}
