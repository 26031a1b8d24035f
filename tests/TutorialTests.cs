/*
 * Drives the tutorial scene end to end through the Host harness, clicking Next and doing each held
 * step's task, and checks what gets saved. Walk starts from the menu, checks which step is shown
 * after each Next, and ends back on the Menu level. The single test runs Walk twice. It checks the
 * saved completion flag and discipline bonus after the first pass, and that discipline still
 * equals one bonus after the second.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// Index of the first active step object, or -1 when none is active.
	/// </summary>
	static int Shown() { return System.Array.FindIndex(TutorialScene.steps, s => s.activeSelf); }

	static void Next()
	{
		Host.Click(TutorialScene.next);
		Host.Step();
	}

	/// <summary>Steps for that long; the texts shown in turn, blanks left out.</summary>
	static string[] Shows(tk2dTextMesh text, float seconds)
	{
		var shown = new System.Collections.Generic.List<string>();
		for (float t = 0; t < seconds; t += Host.Frame)
		{
			Host.Step();
			// A text is kept only if it is non-blank and differs from the last kept one. For
			// example, frames "Press", "Press", "", "Drag" give Press, Drag. Blanks do not reset
			// the comparison, so "Press", "", "Press" gives a single Press.
			if (text.text.Trim() != "" && (shown.Count == 0 || shown[shown.Count - 1] != text.text)) shown.Add(text.text);
		}
		return shown.ToArray();
	}

	static void StartFromTheMenu()
	{
		Host.Click(MenuScene.scroll.mainMenu.start);
		Host.Run(1);
		Host.Click(MenuScene.scroll.tutorialButton.GetComponent<tk2dUIItem>());
		// Fails unless the Tutorial level loads within 3 seconds of harness time.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Tutorial", 3));
		Host.Step();
	}

	/// <summary>Steps through the whole tutorial, doing each held step's task.</summary>
	static void Walk()
	{
		StartFromTheMenu();
		Assert.Equal(0, Shown());
		for (int i = 1; i <= 5; i++) { Next(); Assert.Equal(i, Shown()); }
		Assert.Equal(new[] { "Press", "Drag", "Release" }, Shows(TutorialScene.spawnDirections, 2));
		Next();

		Assert.Equal(6, Shown());
		Assert.False(TutorialScene.next.enabled);
		// Step 6 holds Next disabled, so this click must leave step 6 shown.
		Next();
		Assert.Equal(6, Shown());
		int sent = Object.FindObjectsOfType(typeof(Ninja)).Length;
		for (int b = 0; b < 3; b++)
		{
			PlayTests.Flick(TutorialScene.buildings[b].transform.position, new Vector2(0, 1));
			Host.Step();
			Assert.Equal(sent + b + 1, Object.FindObjectsOfType(typeof(Ninja)).Length);
			// Next turns on only after the third building has been flicked.
			Assert.Equal(b == 2, TutorialScene.next.enabled);
		}
		Arrow arrow = ((Arrow[])Object.FindObjectsOfType(typeof(Arrow))).First(a => a.target.GetComponent<TutorialNinja>());
		Assert.Contains(arrow.GetComponentInChildren<tk2dTextMesh>().text, new[] { "1", "2", "3" });
		Next();

		Assert.Equal(7, Shown());
		((ChangeNinjaGesture)Object.FindObjectOfType(typeof(ChangeNinjaGesture))).ninjaTarget = TutorialScene.selectItems[2].gameObject;
		// Only the first six texts are compared; any texts after those are ignored.
		Assert.Equal(new[] { "Press and Hold", "Move To a Image", "Release", "Press", "Drag", "Release" }, Shows(TutorialScene.changeDirections, 5).Take(6));
		Assert.Single(Object.FindObjectsOfType(typeof(Tessen)));
		Next();

		Assert.Equal(8, Shown());
		Host.Step();
		Assert.False(TutorialScene.next.enabled);
		// Press on the first building, hold 0.6 seconds, move onto the third select item and
		// release. Next stays disabled until a flick then spawns the Tessen type.
		Host.PointerDown(TutorialScene.buildings[0].transform.position);
		Host.Run(0.6f);
		Host.PointerMove(TutorialScene.selectItems[2].transform.position);
		Host.Step();
		Host.PointerUp();
		Host.Run(0.1f);
		Assert.False(TutorialScene.next.enabled);
		PlayTests.Flick(TutorialScene.buildings[0].transform.position, new Vector2(0, 1));
		Host.Step();
		Assert.Equal(GlobalConfig.NINJA_TYPES.Tessen, GlobalConfig.GC_Spawn_Type);
		Assert.Single(Object.FindObjectsOfType(typeof(Tessen)));
		Assert.True(TutorialScene.next.enabled);
		Next();

		Assert.Equal(9, Shown());
		Assert.True(Host.RunUntil(() => TutorialScene.grid.ShowComplete(), 15));
		Next();

		Assert.Equal(10, Shown());
		Assert.False(TutorialScene.next.enabled);
		int logged = Host.Log.Count;
		Host.Click(TutorialScene.slashButton);
		Host.Run(2);
		// Only log lines added since the first slash click are searched for exceptions.
		Assert.DoesNotContain(Host.Log.Skip(logged), l => l.StartsWith("Exception: "));
		Assert.False(TutorialScene.next.enabled);
		Host.Click(TutorialScene.slashButton);
		Host.PointerDown(new Vector2(480, 650));
		// Each frame moves 5 units left and 5 up, so the drag ends at (335, 795) after 30 frames.
		for (int i = 0; i < 30; i++) { Host.PointerMove(new Vector2(480 - 5 * i, 650 + 5 * i)); Host.Step(); }
		Host.PointerUp();
		Assert.True(Host.RunUntil(() => TutorialScene.next.enabled, 5));
		Next();
		Next();
		Next();

		Assert.Equal(13, Shown());
		Assert.False(TutorialScene.next.enabled);
		Host.Click(TutorialScene.summaryStart);
		Host.Step();
		// Next must stay disabled until every power button has been clicked.
		foreach (tk2dUIItem power in TutorialScene.powerButtons)
		{
			Assert.False(TutorialScene.next.enabled);
			Host.Click(power);
			Host.Run(0.5f);
		}
		Assert.True(TutorialScene.next.enabled);
		Next();
		Next();
		Assert.Equal(15, Shown());
		Next();
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Menu", 3));
		Host.Step();
	}

	[Fact]
	public void StepsAdvanceOnNextAsTheirTasksAreDoneAndTheEndIsRecordedOnce()
	{
		// Loading Splash and then Menu after the restart puts Walk's first click on the menu
		// scene.
		Scenes.Restart();
		Host.Load("Splash");
		Host.Step();
		Host.Load("Menu");
		Host.Step();
		Walk();
		Assert.True(Wrapper.Instance.TutorialCompleted);
		Assert.True(KeyLibrary.Instance.LoadTutorialComplete());
		Assert.Equal(ScoreController.DISCIPLINE_BONUS, KeyLibrary.Instance.LoadDiscipline());
		Host.Click(MenuScene.scroll.mainMenu.start);
		Host.Run(1);
		Assert.True(MenuScene.scroll.tutorialButton.activeSelf);
		Assert.False(MenuScene.bonus.gameObject.activeSelf);

		Walk();
		Assert.Equal(ScoreController.DISCIPLINE_BONUS, Wrapper.Instance.Discipline);
	}
}
