/*
 * Checks the three share paths, namely the photo card after a run, the lottery win and the menu
 * character, by reading the [share] line in the command output and the temp.png file in the data
 * folder. A game started with --android logs a SEND intent whose STREAM points at that file, and a
 * game without the flag logs no [share] line and writes no file.
 */
using Xunit;

/// <summary>The three shares: on a phone a PNG in the data folder and the send intent; elsewhere nothing is sent.</summary>
public class ShareTests
{
	/// <summary>
	/// Compares the first four bytes of temp.png with the fixed header the test expects.
	/// </summary>
	static void AssertPng(Game game)
	{
		byte[] png = File.ReadAllBytes(Path.Combine(game.Data, "temp.png"));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
	}

	[Fact]
	public void ThePhotoCardOfARunIsSharedWithTheTextTheGameBuilds()
	{
		using Game game = new Game("--seed", "108", "--android");
		// Claims a gift, uses buttonAds, restarts and dives, so that the photo card with its share
		// button appears.
		game.Run(Flights.Short.Concat(new[] { "frames 200", "click buttonGift", "click giftButton", "frames 5", "click CloseGetGUI", "click buttonAds", "frames 3", "click buttonRestart" }).Concat(Flights.Dive).ToArray());
		Assert.Contains("buttonShareCardText: Share", game.Show());
		string shared = game.Run("click buttonShareCard", "frames 1");
		Assert.Contains("[share] Share Via: android.intent.action.SEND image/jpeg android.intent.extra.STREAM=file://" + Path.Combine(game.Data, "temp.png"), shared);
		// The shared text carries the run's distance and the stored best.
		Assert.Contains("android.intent.extra.TEXT=I got 3 #FlyOn my top is -->23", shared);
		AssertPng(game);
		// Hiding the card removes its share button.
		Assert.DoesNotContain("buttonShareCardText", game.Run("click buttonHideCard", "show"));
		Assert.DoesNotContain("Exception", game.Log);
	}

	[Fact]
	public void TheLotteryWinAndTheMenuCharacterAreSharedOnAPhoneOnly()
	{
		using (Game game = new Game("--seed", "12", "--android"))
		{
			game.Run(Flights.Short.Concat(new[] { "frames 200", "click buttonGift", "click giftButton", "frames 5", "click CloseGetGUI", "click buttonLottery", "frames 2", "click buttonLotteryRoll", "frames 70" }).ToArray());
			Assert.Contains("[share] Share Via: android.intent.action.SEND image/jpeg android.intent.extra.STREAM=file://", game.Run("click buttonShareWin"));
			AssertPng(game);
		}
		using (Game game = new Game("--seed", "1", "--android"))
		{
			// The start screen offers no share button at all.
			Assert.DoesNotContain("Share", game.Run("frames 10", "show"));
			// Opens the character menu and drags it before sharing the shown character.
			game.Run("click buttonChar", "frames 5", "drag -30", "frames 120");
			Assert.Contains("android.intent.extra.SUBJECT=SUBJECT", game.Run("click ButtonShare"));
			AssertPng(game);
		}
		using (Game game = new Game("--seed", "1"))
		{
			game.Run("frames 10", "click buttonChar", "frames 5", "drag -30", "frames 120");
			Assert.DoesNotContain("[share]", game.Run("click ButtonShare", "frames 1"));
			// Without --android, no image is written.
			Assert.False(File.Exists(Path.Combine(game.Data, "temp.png")));
		}
	}
}
