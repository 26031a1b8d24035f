/*
 * Checks the splash version check, the leaderboard and TestScoreAverage against a GameServer that
 * the game finds through the GAME_SERVER_ADDRESS environment variable. xUnit builds a new instance
 * for each test and disposes it afterwards. Each test therefore starts its own server on a free
 * port and leaves the variable cleared. A test that needs a different server stops this one and
 * points the variable at its own.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The version check, the leaderboard and the test score, against the game server's stand-in on a free loopback port.</summary>
public class OnlineTests : IDisposable
{
	readonly GameServer server;

	public OnlineTests()
	{
		server = new GameServer(GameServer.FreePort(), GlobalConfig.GameVersion);
		server.Start();
		// The address is loopback plus the port the server actually received.
		Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", "127.0.0.1:" + server.Port);
	}

	public void Dispose()
	{
		server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", null);
	}

	static void TapSplashOnceAnswered()
	{
		Scenes.Restart();
		Host.Load("Splash");
		// Waits for VersionControl's _rc to change from -100, then taps the screen centre with a
		// pointer down and up one step apart.
		Assert.True(Host.RunUntil(() => Scenes.splash.GetComponent<VersionControl>() is VersionControl v && v._rc != -100));
		Host.PointerDown(new Vector2(Scenes.CenterX, Scenes.CenterY));
		Host.Step();
		Host.PointerUp();
		// This wait is not asserted; callers check whether the menu loaded or a quit was
		// requested.
		Host.RunUntil(() => Application.loadedLevelName == "Menu" || Host.QuitRequested, 5);
	}

	[Fact]
	public void SplashPostsTheVersionAndTheTapGoesOnToTheMenuConnected()
	{
		TapSplashOnceAnswered();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(Wrapper.InternetConnection.Connected, Wrapper.Instance.connection);
		Assert.False(Host.QuitRequested);
	}

	[Fact]
	public void SplashQuitsOnAVersionTheServerCallsOld()
	{
		server.Stop();
		// A server reporting "2.0" in place of GlobalConfig.GameVersion must make the splash
		// request a quit and stay on Splash.
		GameServer newer = new GameServer(GameServer.FreePort(), "2.0");
		newer.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", "127.0.0.1:" + newer.Port);
		try
		{
			TapSplashOnceAnswered();
			Assert.True(Host.QuitRequested);
			Assert.Equal("Splash", Application.loadedLevelName);
		}
		finally { newer.Stop(); }
	}

	[Fact]
	public void SplashWithoutServerGoesOnDisconnected()
	{
		// With no server answering, the game still reaches the menu, marked disconnected.
		server.Stop();
		TapSplashOnceAnswered();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(Wrapper.InternetConnection.Disconnected, Wrapper.Instance.connection);
	}

	[Fact]
	public void SplashGoesOnByItselfAfterNinetySeconds()
	{
		Scenes.Restart();
		Host.Load("Splash");
		// No tap at all: after a run of 90 the menu must load within 5 more.
		Host.Run(90);
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Menu", 5));
	}

	/// <summary>
	/// Posts form fields dvd and scr to the given page. .Result blocks for the reply, and
	/// EnsureSuccessStatusCode throws on a non-success status, failing the test.
	/// </summary>
	static void Post(string page, string device, int score)
	{
		using (var client = new System.Net.Http.HttpClient())
		{
			var form = new System.Net.Http.FormUrlEncodedContent(new[] { new System.Collections.Generic.KeyValuePair<string, string>("dvd", device), new System.Collections.Generic.KeyValuePair<string, string>("scr", score.ToString()) });
			client.PostAsync("http://" + Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS") + "/nf_20130820/" + page, form).Result.EnsureSuccessStatusCode();
		}
	}

	static string[] Column(tk2dTextMesh[] texts) { return texts.Select(t => t.text).ToArray(); }

	[Fact]
	public void LeaderboardPostsTheOwnHighScoreAndShowsFiveRanksAroundIt()
	{
		// Six devices score 100 to 600 on up.php, the Surrounded board, and 10 to 60 on upBtm.php,
		// the Last Stand board.
		for (int i = 1; i <= 6; i++)
		{
			Post("up.php", "device-" + i, 100 * i);
			Post("upBtm.php", "device-" + i, 10 * i);
		}
		Scenes.Restart();
		Host.Load("Splash");
		Wrapper.Instance.connection = Wrapper.InternetConnection.Connected;
		Wrapper.Instance.highScore[0] = 350;
		Wrapper.Instance.highScore[1] = 5;
		Host.Load("Menu");
		Host.Step();
		LeaderContainter board = MenuScene.board;

		Host.Click(MenuScene.scroll.mainMenu.leaderboard);
		Assert.True(Host.RunUntil(() => board.ranks[4].text != ""));
		Assert.Equal("Surrounded", board.gameModeText.text);
		// 350 falls between 400 and 300, rank 4. The window shows ranks 2 to 6 with the player in
		// its third row at y -200.
		Assert.Equal(new[] { "2:", "3:", "4:", "5:", "6:" }, Column(board.ranks));
		Assert.Equal(new[] { "500", "400", "350", "300", "200" }, Column(board.scores));
		Assert.Equal(-200, board.playerEntryObject.transform.localPosition.y);

		Host.Click(board.modeChanger[0]);
		Assert.True(Host.RunUntil(() => board.ranks[4].text == "7:"));
		Assert.Equal("Last Stand", board.gameModeText.text);
		// 5 is below all six, rank 7, so the window ends on it with ranks 3 to 7 and the player in
		// the fifth row at y -400; rows lie 100 apart.
		Assert.Equal(new[] { "40", "30", "20", "10", "5" }, Column(board.scores));
		Assert.Equal(-400, board.playerEntryObject.transform.localPosition.y);
	}

	[Fact]
	public void LeaderboardOfflineShowsTheNoInternetPanelUntilReconnected()
	{
		Scenes.Restart();
		Host.Load("Splash");
		Wrapper.Instance.connection = Wrapper.InternetConnection.Disconnected;
		Host.Load("Menu");
		Host.Step();
		LeaderContainter board = MenuScene.board;
		Host.Click(MenuScene.scroll.mainMenu.leaderboard);
		Host.Step();
		Assert.False(board.content.activeSelf);
		Assert.True(board.noInternet.activeSelf);

		// Reconnect must set the connection, load the scores and swap the no-internet panel for
		// the content.
		Host.Click(board.reconnect);
		Assert.True(Host.RunUntil(() => board.scores[0].text != ""));
		Assert.Equal(Wrapper.InternetConnection.Connected, Wrapper.Instance.connection);
		Assert.True(board.content.activeSelf);
		Assert.False(board.noInternet.activeSelf);
	}

	[Fact]
	public void TestScoreAveragePostsAScoreTheServerKeeps()
	{
		Scenes.Restart();
		Host.Load("Splash");
		TestScoreAverage test = new GameObject("Test").AddComponent<TestScoreAverage>();
		test.AddScoreToTables(77);
		// The wait ends once the component's object is destroyed; _rc of 1 and the server's test
		// table holding this device with 77 confirm the post.
		Assert.True(Host.RunUntil(() => !test));
		Assert.Equal(1, test._rc);
		Assert.Contains(new System.Collections.Generic.KeyValuePair<string, int>(SystemInfo.deviceUniqueIdentifier, 77), server.TestTable);
	}
}
