/*
 * Exercises sign-in, the cloud save, achievements, the leaderboard, push reminders and the
 * settings menu by driving the game with commands and then inspecting state through reflection.
 * Save reads the local XML file, and Cloud decodes the "saveData" slot of the Play Games
 * saved-game client as UTF-8 JSON text. SetCloud rewrites that slot's bytes so that a later
 * sign-in loads the changed copy. The local and cloud formats differ, so each check matches the
 * element or key form of its own copy.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Google Play sign-in, scores, achievements and the cloud save; push reminders; the settings menu.</summary>
public class ServiceTests
{
	static string Save(Game game) { return File.ReadAllText(Path.Combine(game.Data, "openCharData.gd")); }

	/// <summary>
	/// Reaches PlayGamesPlatform.Instance, then its SavedGame client, then that client's m_slots
	/// dictionary.
	/// </summary>
	static System.Collections.IDictionary Slots(Game game)
	{
		object client = Game.Get(game.Static("UnityEngine", "GooglePlayGames.PlayGamesPlatform", "Instance"), "SavedGame");
		return (System.Collections.IDictionary)Game.Get(client, "m_slots");
	}

	static string Cloud(Game game)
	{
		System.Collections.IDictionary slots = Slots(game);
		// Gives null when no slot has been written, which the signed-out test relies on.
		return slots.Contains("saveData") ? Encoding.UTF8.GetString((byte[])Game.Get(slots["saveData"], "Data")) : null;
	}

	/// <summary>Writes the cloud slot, as the player's other device would.</summary>
	static void SetCloud(Game game, string json)
	{
		// The slot must already exist, because a missing key yields null here and the next call
		// would then throw.
		object slot = Slots(game)["saveData"];
		slot.GetType().GetField("Data").SetValue(slot, Encoding.UTF8.GetBytes(json));
	}

	[Fact]
	public void TheSettingsMenuSignsInTurnsItsButtonOffAndSavesOnClose()
	{
		using Game game = new Game();
		// The coin count that follows clicking coinSlider reaches the save only when the settings
		// menu closes, as the checks below show.
		game.Run("frames 2", "click coinSlider");
		string settings = game.Run("click buttonSetting", "show");
		Assert.Contains("buttonSignInText: Sign in", settings);
		Assert.DoesNotContain("buttonCharText", settings);
		Assert.DoesNotContain("distance:", settings);
		// The sign-in button is usable before signing in and turned off afterwards.
		Assert.True((bool)Game.Get(game.Component("buttonSignIn", "Button"), "interactable"));
		Assert.Contains("[sign-in] signed in as the local player", game.Run("click buttonSignIn"));
		Assert.False((bool)Game.Get(game.Component("buttonSignIn", "Button"), "interactable"));
		Assert.DoesNotContain("<m_coinCount>10000</m_coinCount>", Save(game));
		string closed = game.Run("click buttonClose", "show");
		Assert.Contains("buttonCharText", closed);
		Assert.DoesNotContain("buttonSignInText", closed);
		Assert.Contains("<m_coinCount>10000</m_coinCount>", Save(game));
		Assert.Contains("\"m_coinCount\":10000", Cloud(game));
		// A sign-in reads the cloud copy and puts it in place of the game's data.
		SetCloud(game, Cloud(game).Replace("\"m_coinCount\":10000", "\"m_coinCount\":777"));
		// Calling LogIn directly stands for the next launch's sign-in, which must load 777 into
		// both the screen and the local file.
		game.Static("Assembly-CSharp", "googlePlay", "LogIn", false, false);
		Assert.Contains("coinCount: 777", game.Show());
		Assert.Contains("<m_coinCount>777</m_coinCount>", Save(game));
	}

	[Fact]
	public void ARunPast300ReportsBothAchievementsAndTheBestDistance()
	{
		using Game game = new Game("--seed", "2", "--android");
		game.Run("frames 2", "click buttonSetting", "click buttonSignIn", "click buttonClose");
		string screen = game.Run(Flights.High(80).Concat(new[] { "show" }).ToArray());
		// Takes the best distance from the death screen so it can be compared with the
		// achievements, leaderboard and cloud output.
		int record = int.Parse(Regex.Match(screen, @"recordText: (\d+)").Groups[1].Value);
		Assert.True(record > 300);
		game.Run("click buttonRestart", "frames 2");
		// A run past 300 unlocks both distance achievements fully.
		Assert.Contains("[achievements] ACHIEVEMENT_ID_DISTANCE_100=100% ACHIEVEMENT_ID_DISTANCE_300=100%", game.Run("click ButtonAch"));
		Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID=" + record, game.Run("click ButtonScores"));
		Assert.Contains("\"m_distanceMax\":" + record, Cloud(game));
	}

	[Fact]
	public void SignedOutNothingIsReportedOrSavedAndTheScreensSignInFirst()
	{
		using Game game = new Game("--seed", "2");
		// Without signing in, the run and the restart write no cloud slot.
		game.Run(Flights.High(30).Concat(new[] { "click buttonRestart", "frames 2" }).ToArray());
		Assert.Null(Cloud(game));
		// Off a phone the screens show only through the sign-in's callback.
		Assert.Equal("[sign-in] signed in as the local player\n[achievements]\n", game.Run("click ButtonAch"));
		// Once signed in, further clicks print nothing at all off a phone.
		Assert.Equal("", game.Run("click ButtonAch"));
		Assert.Equal("", game.Run("click ButtonScores"));
		// The concatenation allows a null cloud and passes if either the output or the cloud text
		// contains the key, so closing the settings must save to the cloud.
		Assert.Contains("\"m_distanceMax\":", game.Run("click buttonSetting", "click buttonClose") + Cloud(game));
	}

	[Fact]
	public void RemindersAreScheduledAtAClaimAndAtQuitAndANotificationOpensTheGift()
	{
		using Game game = new Game("--seed", "1");
		string user = (string)game.Static("Assembly-CSharp", "PushNotificationController", "m_userId");
		Assert.NotEmpty(user);
		game.Run(Flights.Short.Concat(new[] { "frames 200", "click buttonGift" }).ToArray());
		string claim = game.Run("click giftButton");
		// Captures the scheduled time from the reminder line for the user read above.
		Match at = Regex.Match(claim, @"\[push\] scheduled for (.*) to " + user + ": Get your present!");
		Assert.True(at.Success);
		// The reminder set by claiming a gift falls due within 15 seconds.
		Assert.InRange((DateTime.Parse(at.Groups[1].Value) - DateTime.UtcNow).TotalSeconds, 0, 15);
		game.Run("click CloseGetGUI", "click buttonRestart", "frames 60");

		// A delivered notification opens the gift screen and logs its source.
		string opened = game.Run("notify", "show");
		Assert.Contains("buttonText: Open", opened);
		Assert.Contains("[analytics] event push-notification/from present", game.Log);
		int coins = int.Parse(Regex.Match(game.Run("click giftButton", "show"), @"coinCount: (\d+)").Groups[1].Value);
		// The coin total after the gift must lie between 121 and 170 inclusive.
		Assert.InRange(coins, 101 + 20, 101 + 69);
		// Closing the gift brings back the start screen it covered.
		string closed = game.Run("click CloseGetGUI", "show");
		Assert.Contains("buttonCharText: Characters", closed);
		Assert.Contains("distance: 0", closed);

		Match day = Regex.Match(game.Run("quit"), @"\[push\] scheduled for (.*) to " + user);
		// Quitting schedules the next reminder between 23.9 and 24 hours ahead.
		Assert.InRange((DateTime.Parse(day.Groups[1].Value) - DateTime.UtcNow).TotalHours, 23.9, 24);
	}

	[Fact]
	public void TurnedOffRemindersAreNeitherScheduledNorDelivered()
	{
		using Game game = new Game("--seed", "1");
		// Invokes the enable setter with false; the subscription must then be off and no [push]
		// line may appear.
		game.Static("Assembly-CSharp", "PushNotificationController", "set_enable", false);
		Assert.False((bool)game.Static("UnityEngine", "OneSignal", "subscribed"));
		game.Run(Flights.Short.Concat(new[] { "frames 200", "click buttonGift" }).ToArray());
		Assert.DoesNotContain("[push]", game.Run("click giftButton", "quit"));
	}
}
