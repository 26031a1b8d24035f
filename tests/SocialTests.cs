using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Sign-in through the social SDK stand-in and in-app bundles through the billing stand-in.</summary>
public class SocialTests : IDisposable
{
	public SocialTests()
	{
		string profile = Path.Combine(Path.GetTempPath(), "profile-" + Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(profile, "{\"id\": \"10\", \"first_name\": \"Ann\", \"friends\": {\"data\": ["
			+ "{\"id\": \"11\", \"first_name\": \"Bo\", \"last_name\": \"Li\"}, {\"id\": \"12\", \"first_name\": \"Cy\", \"last_name\": \"Ng\"}]}}");
		Environment.SetEnvironmentVariable("FACEBOOK_PROFILE_FILE", profile);
	}

	public void Dispose() { Environment.SetEnvironmentVariable("FACEBOOK_PROFILE_FILE", null); }

	static void Menu(Wrapper.InternetConnection connection)
	{
		Scenes.Restart();
		Host.Load("Splash");
		Host.Step();
		Wrapper.Instance.connection = connection;
		Host.Load("Menu");
		Host.Run(0.5f);
	}

	[Fact]
	public void SignInThroughThePromptReadsTheProfileAndShowsThePicture()
	{
		Menu(Wrapper.InternetConnection.Connected);
		Host.Click(MenuScene.signIn);
		Host.Step();
		Assert.True(MenuScene.facebookPrompt.gameObject.activeSelf);
		Host.Click(MenuScene.facebookPrompt.confirm);
		Host.Step();

		Assert.True(FB.IsLoggedIn);
		Assert.False(MenuScene.facebookPrompt.gameObject.activeSelf);
		Assert.Equal("Ann", FacebookItem.UserName);
		Assert.Equal(new[] { "Bo", "Cy" }, FacebookItem.Instance.friendsList.Select(f => f["first_name"]));
		Assert.Equal(2, FacebookItem.Instance.friendsProfilePicture.Count);
		Assert.Equal(128, FacebookItem.UserTexture.width);
		Assert.True(FacebookImage.image);
		Assert.Same(MenuScene.picture.transform, FacebookImage.image.transform.parent);
		Assert.True(MenuScene.picture.transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void SignInButtonStaysOffWithoutConnection()
	{
		Menu(Wrapper.InternetConnection.Disconnected);
		Assert.False(MenuScene.signIn.transform.GetChild(0).gameObject.activeSelf);
		Host.Click(MenuScene.signIn);
		Host.Step();
		Assert.False(MenuScene.facebookPrompt.gameObject.activeSelf);
		Assert.False(FB.IsLoggedIn);
	}

	[Fact]
	public void SignInWithoutAProfileLeavesNobodySignedIn()
	{
		Environment.SetEnvironmentVariable("FACEBOOK_PROFILE_FILE", null);
		Menu(Wrapper.InternetConnection.Connected);
		Host.Click(MenuScene.signIn);
		Host.Step();
		Host.Click(MenuScene.facebookPrompt.confirm);
		Host.Step();
		Assert.False(FB.IsLoggedIn);
		Assert.False(FacebookImage.image);
	}

	static void OpenInApp()
	{
		Menu(Wrapper.InternetConnection.Connected);
		Host.Click(MenuScene.scroll.mainMenu.start);
		Host.Click(MenuScene.scroll.gameMenu.store);
		Host.Run(1);
		Assert.True(MenuScene.scroll.inAppButton.activeSelf);
		Host.Click(MenuScene.scroll.inAppButton.GetComponent<tk2dUIItem>());
		Host.Step();
		Assert.True(MenuScene.inApp.gameObject.activeSelf);
		Assert.False(MenuScene.scroll.gameObject.activeSelf);
	}

	static InAppButtonBehaviour.SelectedState[] States()
	{
		return MenuScene.inApp.bundles.Select(b => b.state).ToArray();
	}

	[Fact]
	public void BundlesToggleAndConfirmBuysNothingFromTheUnpaidStore()
	{
		OpenInApp();
		InApp inApp = MenuScene.inApp;
		var selected = InAppButtonBehaviour.SelectedState.Selected;
		var not = InAppButtonBehaviour.SelectedState.Not_Selected;

		Host.Click(inApp.confirm);
		Assert.True(inApp.gameObject.activeSelf);
		Host.Click(inApp.bundle1);
		Assert.Equal(new[] { selected, not, not }, States());
		Host.Click(inApp.bundle1);
		Assert.Equal(new[] { not, not, not }, States());
		Host.Click(inApp.bundle2);
		Assert.Equal(new[] { not, selected, not }, States());

		Host.Click(inApp.confirm);
		Host.Step();
		Assert.Contains(Host.Log, l => l.Contains("discipline2000") && l.Contains("unpaid"));
		Assert.False(inApp.gameObject.activeSelf);
		Assert.True(MenuScene.scroll.gameObject.activeSelf);
		Assert.Equal(0, Wrapper.Instance.Discipline);
		Assert.Equal(0, KeyLibrary.Instance.LoadInApp(1));
	}

	[Fact]
	public void ACompletedPurchaseCreditsItsBundleAndCountsIt()
	{
		Menu(Wrapper.InternetConnection.Connected);
		var complete = (Action<PurchasableItem>)typeof(Unibiller).GetField("onPurchaseComplete", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
		complete(Unibiller.AllPurchasableItems[2]);
		complete(Unibiller.AllPurchasableItems[0]);
		Assert.Equal(5000, Wrapper.Instance.Discipline);
		Assert.Equal(1, KeyLibrary.Instance.LoadInApp(2));
		Assert.Equal(1, KeyLibrary.Instance.LoadInApp(0));
		Assert.Equal(5000, KeyLibrary.Instance.LoadDiscipline());
	}
}
