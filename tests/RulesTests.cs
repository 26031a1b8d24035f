/*
 * Checks the rules beneath the store, scoring and social screens, with each test loading its own
 * scenes. Content ids fall in bands that ContentDepth and CanPurchaseAgain read: ninjas at 10 to
 * 99, powers in the hundreds, levels in the thousands. PurchaseContent spends discipline only when
 * the purchase is accepted. The JSON tests pass fixed reply strings to MethodLibrary, with no
 * scene involved.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The rules under the store, scoring and the social helpers.</summary>
public class RulesTests
{
	[Fact]
	public void ContentIdsChooseWhatIsBoughtAndPowersStopAtTwenty()
	{
		Scenes.Restart();
		Host.Load("Splash");
		Wrapper wrapper = Wrapper.Instance;
		// Depth is 0 for 10 and 99, 1 for 100 and 999, 2 for 1000 and 1999, and 10 for 9 and 2000.
		// Only the power band can be bought again.
		Assert.Equal(new[] { 10, 0, 0, 1, 1, 2, 2, 10 }, new[] { 9, 10, 99, 100, 999, 1000, 1999, 2000 }.Select(wrapper.ContentDepth));
		Assert.Equal(new[] { false, true, false }, new[] { 10, 100, 1000 }.Select(wrapper.CanPurchaseAgain));

		wrapper.AddDiscipline(1000);
		// Id 5 is in no band, so the purchase fails and nothing is spent.
		Assert.False(wrapper.PurchaseContent(5, 100, 1));
		Assert.Equal(1000, wrapper.Discipline);
		// Power 2 gets 19. Adding 2 more would pass the cap of 20, so the second call adds and
		// charges nothing, though it still returns true. That leaves 1000 less 19 × 10, which is
		// 810.
		Assert.True(wrapper.PurchaseContent(102, 10, 19));
		Assert.True(wrapper.PurchaseContent(102, 10, 2));
		Assert.Equal(19, wrapper.unlockedPowers[2]);
		Assert.Equal(810, wrapper.Discipline);
		wrapper.PurchaseContent(1001, 2000, 1);
		Assert.Equal(0, wrapper.Discipline);
		Assert.Equal(1, wrapper.unlockedLevels[1]);
	}

	[Fact]
	public void PromptAmountStaysBetweenOneAndTheTwentyPowerCap()
	{
		Scenes.Restart();
		Host.Load("Splash");
		Host.Step();
		Wrapper.Instance.AddDiscipline(5000);
		// Owning 17 leaves room for 3 under the cap of 20.
		Wrapper.Instance.unlockedPowers[0] = 17;
		Host.Load("Menu");
		Host.Step();
		Host.Click(MenuScene.scroll.mainMenu.start);
		Host.Click(MenuScene.scroll.gameMenu.store);
		Host.Run(0.6f);
		Prompt prompt = MenuScene.prompt;
		Host.Click(MenuScene.containers[1].GetComponentInChildren<tk2dUIItem>());
		// Decrease at 1 stays at X1, and five increases stop at X3, priced 900. Confirming brings
		// the power to 20 and discipline down to 4100.
		Host.Click(prompt.decrease);
		Host.Step();
		Assert.Equal("X1", prompt.amountText.text);
		for (int i = 0; i < 5; i++) Host.Click(prompt.increase);
		Host.Step();
		Assert.Equal("X3", prompt.amountText.text);
		Assert.Equal("X900", prompt.priceText.text);
		Host.Click(prompt.confirm);
		Assert.Equal(20, Wrapper.Instance.unlockedPowers[0]);
		Assert.Equal(4100, Wrapper.Instance.Discipline);
	}

	[Fact]
	public void DescriptionsFollowTheContentIds()
	{
		Scenes.Restart();
		Host.Load("Splash");
		Host.Step();
		Host.Load("Menu");
		DescriptionLibrary library = MenuScene.prompt.GetComponent<DescriptionLibrary>();
		Assert.StartsWith("Katana Ninja", library.GetDescription(10));
		Assert.StartsWith("Elite Ninja", library.GetDescription(16));
		Assert.Equal("Slows down time", library.GetDescription(100));
		Assert.Equal("Slash through your enemies!", library.GetDescription(102));
		Assert.StartsWith("Spring", library.GetDescription(1000));
		Assert.StartsWith("Winter", library.GetDescription(1002));
		Assert.StartsWith("Facebook", library.GetDescription());
	}

	[Fact]
	public void DisciplineEarnedIsAThousandthOfTheScoreLessInLastStandAndAtLeastOne()
	{
		// In Center, 5999 earns 5, a thousandth of the score rounded down. Bottom earns 3 for the
		// same score. A score of 999 in Center and 1000 in Bottom both earn the minimum of 1.
		foreach (var (level, score, earned) in new[] { ("Center", 5999, 5), ("Bottom", 5999, 3), ("Center", 999, 1), ("Bottom", 1000, 1) })
		{
			PlayTests.Play(level);
			PlayScene.score.CurrentScore = score;
			PlayScene.score.CalculateDisciplineEarned();
			Assert.Equal(earned, PlayScene.score.DisciplineEarned);
		}
		// The last loop pass left Bottom at 1000. After the bonus and one more point, earned
		// discipline is 1 plus DISCIPLINE_BONUS.
		PlayScene.score.AddBonusDiscipline();
		PlayScene.score.AddScore(1);
		Assert.Equal(1 + ScoreController.DISCIPLINE_BONUS, PlayScene.score.DisciplineEarned);
	}

	[Fact]
	public void SocialRepliesAreReadIntoProfilesFriendsScoresAndPictureQueries()
	{
		// A profile reply with one friend nested under friends.data. A reply holding only an id
		// gives an empty profile, and "{}" gives no friends and no scores.
		string me = "{\"id\":\"1\",\"first_name\":\"Ann\",\"friends\":{\"data\":[{\"id\":\"2\",\"first_name\":\"Bo\",\"last_name\":\"Li\"}]}}";
		Assert.Equal("Ann", MethodLibrary.DeserializeJSONProfile(me)["first_name"]);
		Assert.Empty(MethodLibrary.DeserializeJSONProfile("{\"id\":\"1\"}"));
		List<object> friends = MethodLibrary.DeserializeJSONFriends(me);
		Assert.Equal(new Dictionary<string, string> { { "id", "2" }, { "first_name", "Bo" }, { "last_name", "Li" } }, MethodLibrary.GetFriend(friends, 0));
		Assert.Empty(MethodLibrary.DeserializeJSONFriends("{}"));
		Assert.Single(MethodLibrary.DeserializeScores("{\"data\":[{\"score\":5}]}"));
		Assert.Empty(MethodLibrary.DeserializeScores("{}"));
		// Width, height and type are added as query parameters only when given. With none, the
		// path ends at picture.
		Assert.Equal("/123/picture?g&width=50&type=square", MethodLibrary.GetPictureURL("123", 50, null, "square"));
		Assert.Equal("/me/picture?g&width=128&height=128", MethodLibrary.GetPictureURL("me", 128, 128));
		Assert.Equal("/123/picture", MethodLibrary.GetPictureURL("123"));
	}
}
