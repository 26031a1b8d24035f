using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static int Shown() { return System.Array.FindIndex(TutorialScene.steps, s => s.activeSelf); }

	static void Next()
	{
		Host.Click(TutorialScene.next);
		Host.Step();
	}

	static void StartFromTheMenu()
	{
		Host.Click(MenuScene.scroll.mainMenu.start);
		Host.Run(1);
		Host.Click(MenuScene.scroll.tutorialButton.GetComponent<tk2dUIItem>());
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Tutorial", 3));
		Host.Step();
	}

	/// <summary>Steps through the whole tutorial, doing each held step's task.</summary>
	static void Walk()
	{
		StartFromTheMenu();
		Assert.Equal(0, Shown());
		for (int i = 1; i <= 6; i++) { Next(); Assert.Equal(i, Shown()); }

		Assert.False(TutorialScene.next.enabled);
		Next();
		Assert.Equal(6, Shown());
		for (int b = 0; b < 3; b++)
		{
			PlayTests.Flick(TutorialScene.buildings[b].transform.position, new Vector2(0, 1));
			Assert.Equal(b == 2, TutorialScene.next.enabled);
		}
		Next();
		Host.Run(3);
		Next();

		Assert.Equal(8, Shown());
		Host.PointerDown(TutorialScene.buildings[0].transform.position);
		Host.Run(0.6f);
		Host.PointerMove(TutorialScene.selectItems[1].transform.position);
		Host.Step();
		Host.PointerUp();
		Host.Run(0.1f);
		PlayTests.Flick(TutorialScene.buildings[0].transform.position, new Vector2(0, 1));
		Host.Step();
		Assert.Equal(GlobalConfig.NINJA_TYPES.Katana, GlobalConfig.GC_Spawn_Type);
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(Katana)));
		Assert.True(TutorialScene.next.enabled);
		Next();

		Assert.Equal(9, Shown());
		Assert.True(Host.RunUntil(() => TutorialScene.grid.ShowComplete(), 15));
		Next();

		Assert.Equal(10, Shown());
		Assert.False(TutorialScene.next.enabled);
		Host.Click(TutorialScene.slashButton);
		Host.PointerDown(new Vector2(480, 650));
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
