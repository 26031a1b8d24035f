using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Sign-in through the social SDK stand-in and in-app bundles through the billing stand-in.</summary>
public class SocialTests : IDisposable
{
	/// <summary>
	/// A unique temp file per test class instance, so tests never share a profile: user Ann (id 10)
	/// with friends Bo (11) and Cy (12), in that order, which the sign-in test expects back.
	/// </summary>
	public SocialTests()
	{
		string profile = Path.Combine(Path.GetTempPath(), "profile-" + Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(profile, "{\"id\": \"10\", \"first_name\": \"Ann\", \"friends\": {\"data\": ["
			+ "{\"id\": \"11\", \"first_name\": \"Bo\", \"last_name\": \"Li\"}, {\"id\": \"12\", \"first_name\": \"Cy\", \"last_name\": \"Ng\"}]}}");
		Environment.SetEnvironmentVariable("FACEBOOK_PROFILE_FILE", profile);
	}

	/// <summary>
	/// Only the variable is cleared; the temp file stays on disk.
	/// </summary>
	public void Dispose() { Environment.SetEnvironmentVariable("FACEBOOK_PROFILE_FILE", null); }

	/// <summary>
	/// Splash is loaded and stepped once so its persistent Wrapper exists. The connection is set
	/// before Menu loads, so the menu starts in that state, and half a second of run lets its
	/// objects settle.
	/// </summary>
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
		// Sign-in takes two clicks: the sign-in item opens the prompt, and its confirm logs in.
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
		// One picture per friend, and the user texture's 128 width matches the default image that
		// Persistent gives PrefabManager.
		Assert.Equal(2, FacebookItem.Instance.friendsProfilePicture.Count);
		Assert.Equal(128, FacebookItem.UserTexture.width);
		Assert.True(FacebookImage.image);
		Assert.Same(MenuScene.picture.transform, FacebookImage.image.transform.parent);
		// The first child of picture is Border1 from MenuScene.Build; it is shown once signed in.
		Assert.True(MenuScene.picture.transform.GetChild(0).gameObject.activeSelf);

		// The profile is rewritten with one friend, Dee (13), and Login is called again. The list
		// and pictures are replaced rather than appended: one entry each, and the picture is named
		// by the friend's id.
		File.WriteAllText(Environment.GetEnvironmentVariable("FACEBOOK_PROFILE_FILE"),
			"{\"id\": \"10\", \"first_name\": \"Ann\", \"friends\": {\"data\": [{\"id\": \"13\", \"first_name\": \"Dee\", \"last_name\": \"Ko\"}]}}");
		FacebookItem.Instance.Login();
		Assert.Equal(new[] { "Dee" }, FacebookItem.Instance.friendsList.Select(f => f["first_name"]));
		Assert.Equal(new[] { "13" }, FacebookItem.Instance.friendsProfilePicture.Select(p => p.name));
	}

	[Fact]
	public void SignInButtonStaysOffWithoutConnection()
	{
		Menu(Wrapper.InternetConnection.Disconnected);
		// The sign-in icon (first child) stays hidden while disconnected, and a click opens no
		// prompt.
		Assert.False(MenuScene.signIn.transform.GetChild(0).gameObject.activeSelf);
		Host.Click(MenuScene.signIn);
		Host.Step();
		Assert.False(MenuScene.facebookPrompt.gameObject.activeSelf);
		Assert.False(FB.IsLoggedIn);
	}

	[Fact]
	public void SignInButtonAnswersOnceAfterTheConnectionComesBackAndNotOnceDisabled()
	{
		// Connected, Disconnected, then Connected again, with a frame after each change. The icon
		// ends shown, but once Initialize is disabled a click no longer opens the prompt.
		Menu(Wrapper.InternetConnection.Disconnected);
		Wrapper.Instance.connection = Wrapper.InternetConnection.Connected;
		Host.Step();
		Wrapper.Instance.connection = Wrapper.InternetConnection.Disconnected;
		Host.Step();
		Wrapper.Instance.connection = Wrapper.InternetConnection.Connected;
		Host.Step();
		Assert.True(MenuScene.signIn.transform.GetChild(0).gameObject.activeSelf);
		MenuScene.signIn.GetComponent<Initialize>().enabled = false;
		Host.Click(MenuScene.signIn);
		Host.Step();
		Assert.False(MenuScene.facebookPrompt.gameObject.activeSelf);
	}

	[Fact]
	public void SignInWithoutAProfileLeavesNobodySignedIn()
	{
		// With no profile file, confirming leaves nobody signed in, makes no picture and logs no
		// line starting "Exception: ".
		Environment.SetEnvironmentVariable("FACEBOOK_PROFILE_FILE", null);
		Menu(Wrapper.InternetConnection.Connected);
		Host.Click(MenuScene.signIn);
		Host.Step();
		Host.Click(MenuScene.facebookPrompt.confirm);
		Host.Step();
		Assert.False(FB.IsLoggedIn);
		Assert.False(FacebookImage.image);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception: "));
	}

	/// <summary>
	/// Start then Store is clicked, and one second is run so the scroll reaches the store before
	/// the in-app button is checked. Opening the panel hides the whole scroll.
	/// </summary>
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

	/// <summary>
	/// States come back in bundle1, bundle2, bundle3 order, the order MenuScene.Build gives
	/// inApp.bundles.
	/// </summary>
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

		// Confirm with nothing selected keeps the panel open. A second click on a selected bundle
		// clears it, and choosing another leaves only that one selected.
		Host.Click(inApp.confirm);
		Assert.True(inApp.gameObject.activeSelf);
		Host.Click(inApp.bundle1);
		Assert.Equal(new[] { selected, not, not }, States());
		Host.Click(inApp.bundle1);
		Assert.Equal(new[] { not, not, not }, States());
		Host.Click(inApp.bundle2);
		Assert.Equal(new[] { not, selected, not }, States());

		// Confirming bundle2 logs a purchase of discipline2000 marked unpaid, closes the panel and
		// brings back the scroll, but credits nothing: discipline stays 0 and bundle index 1 is
		// never counted.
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
		// Reads Unibiller's private static onPurchaseComplete by reflection and calls it directly,
		// as the billing callback would. Items 2 and 0 together credit 5000 discipline; each is
		// counted once, and the saved total matches.
		var complete = (Action<PurchasableItem>)typeof(Unibiller).GetField("onPurchaseComplete", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
		complete(Unibiller.AllPurchasableItems[2]);
		complete(Unibiller.AllPurchasableItems[0]);
		Assert.Equal(5000, Wrapper.Instance.Discipline);
		Assert.Equal(1, KeyLibrary.Instance.LoadInApp(2));
		Assert.Equal(1, KeyLibrary.Instance.LoadInApp(0));
		Assert.Equal(5000, KeyLibrary.Instance.LoadDiscipline());
	}

	/// <summary>
	/// Signs in through Login directly, skipping the prompt. Center mode gets 3 score, shown as 300
	/// in the messages below, and the three buildings' health is zeroed so the game ends within
	/// half a second.
	/// </summary>
	static void GameOver(bool signIn)
	{
		Scenes.Restart();
		Host.Load("Splash");
		Host.Step();
		Wrapper.Instance.connection = Wrapper.InternetConnection.Connected;
		Host.Load("Menu");
		Host.Step();
		if (signIn) FacebookItem.Instance.Login();
		Host.Load("Center");
		Host.Step();
		PlayScene.score.AddScore(3);
		foreach (TempleUIITemReceiver building in new[] { PlayScene.mainHall, PlayScene.pagoda, PlayScene.trainingHall })
			building.GetComponentInChildren<BuildingHealth>().health = 0;
		Host.Run(0.5f);
		Assert.True(PlayScene.gameCompleteObject.activeSelf);
	}

	[Fact]
	public void InviteOnceADayAddsTheBonusAndSavesTheNextDate()
	{
		GameOver(signIn: true);
		Assert.True(PlayScene.invite.GetComponent<tk2dUIItem>().enabled);
		Assert.True(PlayScene.invite.transform.GetChild(0).gameObject.activeSelf);
		// Earned discipline is read before inviting so the bonus can be checked as a difference.
		int earned = PlayScene.score.DisciplineEarned;

		Host.Click(PlayScene.invite.GetComponent<tk2dUIItem>());
		Host.Step();
		Assert.True(PlayScene.sharePrompt.gameObject.activeSelf);
		Assert.True(PlayScene.sharePrompt.bonusText.gameObject.activeSelf);
		Host.Click(PlayScene.sharePrompt.promptConfirm);
		// Confirming sends an app request with the 300 score, adds DISCIPLINE_BONUS once and saves
		// the next invite date about 24 hours ahead; the 23.9 to 24 hour window allows for elapsed
		// test time.
		Assert.Contains(Host.Log, l => l.StartsWith("FB.AppRequest") && l.Contains("Try to beat my score of 300"));
		Assert.Equal(earned + ScoreController.DISCIPLINE_BONUS, PlayScene.score.DisciplineEarned);
		Assert.InRange(KeyLibrary.Instance.LoadInviteDate(), DateTime.Now.AddHours(23.9), DateTime.Now.AddHours(24));
		Assert.False(PlayScene.sharePrompt.gameObject.activeSelf);

		// A second invite the same day shows a cooldown starting "23:59:" in place of the bonus
		// text, and confirming adds nothing more.
		Host.Click(PlayScene.invite.GetComponent<tk2dUIItem>());
		Host.Step();
		Assert.True(PlayScene.sharePrompt.cooldownText.gameObject.activeSelf);
		Assert.False(PlayScene.sharePrompt.bonusText.gameObject.activeSelf);
		Assert.StartsWith("23:59:", PlayScene.sharePrompt.cooldownText.text);
		Host.Click(PlayScene.sharePrompt.promptConfirm);
		Assert.Equal(earned + ScoreController.DISCIPLINE_BONUS, PlayScene.score.DisciplineEarned);
	}

	[Fact]
	public void ShareSendsAFeedPostWithTheScoreAndTheModeName()
	{
		GameOver(signIn: true);
		int earned = PlayScene.score.DisciplineEarned;
		Host.Click(PlayScene.share.GetComponent<tk2dUIItem>());
		Host.Step();
		Host.Click(PlayScene.sharePrompt.promptConfirm);
		// Surrounded is the mode name the feed post gives for Center.
		Assert.Contains(Host.Log, l => l.StartsWith("FB.Feed") && l.Contains("I got 300 points in Surrounded!"));
		Assert.Equal(earned + ScoreController.DISCIPLINE_BONUS, PlayScene.score.DisciplineEarned);
		Assert.InRange(KeyLibrary.Instance.LoadShareDate(), DateTime.Now.AddHours(23.9), DateTime.Now.AddHours(24));

		Host.Click(PlayScene.share.GetComponent<tk2dUIItem>());
		Host.Step();
		Assert.True(PlayScene.sharePrompt.cooldownText.gameObject.activeSelf);
		Host.Click(PlayScene.sharePrompt.promptConfirm);
		Assert.Equal(earned + ScoreController.DISCIPLINE_BONUS, PlayScene.score.DisciplineEarned);
	}

	[Fact]
	public void ShareAndInviteStayOffUntilSignedIn()
	{
		// Without sign-in the share item is disabled, the invite icon stays hidden, and clicking
		// invite opens no prompt.
		GameOver(signIn: false);
		Assert.False(PlayScene.share.GetComponent<tk2dUIItem>().enabled);
		Assert.False(PlayScene.invite.transform.GetChild(0).gameObject.activeSelf);
		Host.Click(PlayScene.invite.GetComponent<tk2dUIItem>());
		Host.Step();
		Assert.False(PlayScene.sharePrompt.gameObject.activeSelf);
	}
}
