/*
 * Tests the menu store's purchases, with a set amount of discipline given after Splash and before
 * Menu loads. OpenStore clicks Start then Store, and one second of run brings the scroll to the
 * store. The test then buys through the prompt and checks the live balances on Wrapper against the
 * values saved through KeyLibrary.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class StoreTests
{
	static void OpenStore(int discipline)
	{
		Scenes.Restart();
		Host.Load("Splash");
		Host.Step();
		Wrapper.Instance.AddDiscipline(discipline);
		Host.Load("Menu");
		Host.Step();
		Host.Click(MenuScene.scroll.mainMenu.start);
		Host.Click(MenuScene.scroll.gameMenu.store);
		Host.Run(1);
	}

	/// <summary>
	/// The container's own object has no tk2dUIItem, so the first one among its children is the
	/// Unlock button Container made.
	/// </summary>
	static tk2dUIItem UnlockButton(StoreContainer c) { return c.GetComponentInChildren<tk2dUIItem>(); }

	[Fact]
	public void StorePurchasesTakeDisciplineSaveAndRefuseWhatCannotBeAfforded()
	{
		// From 2000, Katana costs 1000, leaving 1000. Two increases and one decrease buy two
		// TimeWarps at 300 each (X600), leaving 400. Spring's 2000 is refused. After four seconds,
		// another two TimeWarps (600) are refused too, so 400 stays.
		OpenStore(2000);
		StoreContainer katana = MenuScene.containers[0], timeWarp = MenuScene.containers[1], spring = MenuScene.containers[2];
		Prompt prompt = MenuScene.prompt;

		Host.Click(UnlockButton(katana));
		Host.Step();
		Assert.True(prompt.gameObject.activeSelf);
		Assert.False(MenuScene.store.gameObject.activeSelf);
		Assert.Equal("Katana Ninja\nDeals 2 damage", prompt.descriptionText.text);
		Host.Click(prompt.confirm);
		Host.Step();
		Assert.Equal(1000, Wrapper.Instance.Discipline);
		Assert.Equal(1, Wrapper.Instance.unlockedNinjas[0]);
		Assert.True(katana.Unlocked);
		Assert.True(MenuScene.store.gameObject.activeSelf);

		Host.Click(UnlockButton(timeWarp));
		Host.Step();
		Host.Click(prompt.increase);
		Host.Click(prompt.increase);
		Host.Click(prompt.decrease);
		Host.Step();
		Assert.Equal("X600", prompt.priceText.text);
		Host.Click(prompt.confirm);
		Host.Step();
		Assert.Equal(400, Wrapper.Instance.Discipline);
		Assert.Equal(2, Wrapper.Instance.unlockedPowers[0]);
		Assert.False(timeWarp.Unlocked);

		Host.Click(UnlockButton(spring));
		Host.Step();
		Host.Click(prompt.confirm);
		Host.Step();
		Assert.Equal(400, Wrapper.Instance.Discipline);
		Assert.Equal(0, Wrapper.Instance.unlockedLevels[0]);
		// A refused purchase shows the first child of canAfford, the "Not enough Discipline" note.
		Assert.True(prompt.canAfford.transform.GetChild(0).gameObject.activeSelf);
		Host.Run(4);

		Host.Click(UnlockButton(timeWarp));
		Host.Step();
		Host.Click(prompt.increase);
		Host.Step();
		Assert.Equal("X600", prompt.priceText.text);
		Host.Click(prompt.confirm);
		Host.Step();
		Assert.Equal(400, Wrapper.Instance.Discipline);
		Assert.Equal(2, Wrapper.Instance.unlockedPowers[0]);
		Assert.True(prompt.canAfford.transform.GetChild(0).gameObject.activeSelf);

		Assert.Equal(400, KeyLibrary.Instance.LoadDiscipline());
		Assert.Equal(1, KeyLibrary.Instance.LoadNinjasUnlocks(0));
		Assert.Equal(2, KeyLibrary.Instance.LoadPowerUnlocks(0));
		Assert.Equal(0, KeyLibrary.Instance.LoadLevelUnlocks(0));
	}
}
