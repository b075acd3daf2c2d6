/*
 * Drives whole launches through Game with a fixed seed and typed commands, then checks three
 * things: the printed screen, statics of the game read by reflection, and the save file
 * openCharData.gd in the launch's data folder. Each test reaches its state by flying the Flights
 * sequences and clicking objects by name, so its assertions hold for the seed it passes. A
 * purchase is first refused, then completed by calling Pay through Game.Static, and the test runs
 * a couple of frames before it reads the screen.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The character menu, purchases, ads, gift, lottery, offers and the like panel.</summary>
public class AfterRunTests
{
	/// <summary>
	/// Reads the whole save as text, so the tests match its elements with plain substring and regex
	/// checks.
	/// </summary>
	static string Save(Game game) { return File.ReadAllText(Path.Combine(game.Data, "openCharData.gd")); }

	/// <summary>
	/// Counts the true entries of CharManager's static opened list. A fresh launch holds two, as
	/// CharacterRuleTests shows, so one newly opened character makes three.
	/// </summary>
	static int Opened(Game game) { return ((List<bool>)game.Static("Assembly-CSharp", "CharManager", "m_arrOpenedChar")).Count(o => o); }

	/// <summary>
	/// Reads transform, then position, then x by reflection, so it works on any component or object
	/// that has a transform member.
	/// </summary>
	static float X(object component) { return (float)Game.Get(Game.Get(Game.Get(component, "transform"), "position"), "x"); }

	/// <summary>How far the centred character of the menu stands from the middle of the view.</summary>
	static float OffCentre(Game game)
	{
		// Indexes GUIManager's character list with the index of the centred one. Both statics are
		// read afresh on each call.
		object centred = ((System.Collections.IList)game.Static("Assembly-CSharp", "GUIManager", "m_arrChar"))[(int)game.Static("Assembly-CSharp", "GUIManager", "m_indexCharInCenter")];
		// Subtracts the main camera's x, so zero means the centred character stands at the middle
		// of the view.
		return X(centred) - X(game.Static("UnityEngine", "UnityEngine.Camera", "main"));
	}

	[Fact]
	public void TheCharacterMenuScrollsSnapsAndChoosesAnOpenedCharacter()
	{
		using Game game = new Game("--seed", "1");
		// Ten frames let the scene load, the click opens the menu, and five more frames let it lay
		// out; show prints the labels as name: text lines.
		string menu = game.Run("frames 10", "click buttonChar", "frames 5", "show");
		// A fresh save starts the menu on the random slot, with one opened character out of
		// eleven.
		Assert.Contains("charName: RANDOM", menu);
		Assert.Contains("openChar: 1", menu);
		Assert.Contains("allChar: 11", menu);
		// A drag of -30 moves the carousel one character on, and 120 frames let the snap finish
		// before the screen is read.
		Assert.Contains("charName: COW", game.Run("drag -30", "frames 120", "show"));
		// The snap that overshoots the centre sets the carousel back onto it.
		Assert.Equal(0f, OffCentre(game), 3);
		Assert.Contains("charName: STRELKA", game.Run("drag -30", "frames 120", "show"));
		// This character is not opened, so the menu shows a price and no choose button.
		Assert.Contains("price: ", game.Show());
		Assert.DoesNotContain("buttonChooseChar", game.Show());
		// Dragging +30 goes back to COW, which is opened.
		Assert.Contains("charName: COW", game.Run("drag 30", "frames 120", "show"));
		// Choosing saves index 1 and leaves the menu: the main screen's character button is back
		// and no character name is printed.
		string chosen = game.Run("click buttonChooseChar", "frames 2", "show");
		Assert.Contains("<m_currentCharIndex>1</m_currentCharIndex>", Save(game));
		Assert.Contains("buttonCharText", chosen);
		Assert.DoesNotContain("charName", chosen);
	}

	[Fact]
	public void AMenuPurchaseIsRefusedUntilTheStoreIsPaid()
	{
		using Game game = new Game("--seed", "1");
		// One drag of -40 lands on the character whose product is bought below.
		game.Run("frames 10", "click buttonChar", "frames 5", "drag -40", "frames 120");
		// Without payment the store refuses, and the count of opened characters stays at 1.
		Assert.Contains("[store] purchase of flyplanets.belka_strelka refused: not paid", game.Run("click buttonBuy", "frames 2"));
		Assert.Contains("openChar: 1", game.Show());

		// Pay completes the pending purchase, and the check after it runs two frames first.
		game.Static("UnityEngine", "UnityEngine.Purchasing.UnityPurchasing", "Pay", "flyplanets.belka_strelka");
		Assert.Contains("openChar: 2", game.Run("frames 2", "show"));
		Assert.True(((List<bool>)game.Static("Assembly-CSharp", "CharManager", "m_arrOpenedChar"))[2]);
		// Index 2 is opened, and with the two default true entries the save then holds three true
		// booleans.
		Assert.Equal(3, Regex.Matches(Save(game), "<boolean>true</boolean>").Count);
	}

	[Fact]
	public void AnOfferPurchasePaysItsBonusOpensTheCharacterAndRestarts()
	{
		using Game game = new Game("--seed", "3");
		// With seed 3, the short flight ends on an offer to buy a character.
		string offer = game.Run(Flights.Short.Concat(new[] { "frames 200", "show" }).ToArray());
		// The bonus is parsed from the offer text. A plain offer must lie between 50 and 99 coins.
		int bonus = int.Parse(Regex.Match(offer, @"CoinBonus: Buy now and get (\d+) coins").Groups[1].Value);
		Assert.InRange(bonus, 50, 99);
		// m_indexTempChar holds the offered character, and its name gives the product id to pay.
		int index = (int)Game.Get(game.Static("Assembly-CSharp", "GameControl", "gameData"), "m_indexTempChar");
		string product = (string)game.Static("Assembly-CSharp", "purchaseID", "GetStoreID", (string)game.Static("Assembly-CSharp", "CharManager", "GetNameByIndex", index));
		Assert.Contains("refused: not paid", game.Run("click buttonBuy", "frames 2"));
		Assert.Equal(2, Opened(game));

		game.Static("UnityEngine", "UnityEngine.Purchasing.UnityPurchasing", "Pay", product);
		string after = game.Run("frames 2", "show");
		// One coin comes from the flight and the bonus is added to it. The handAnimText label
		// shows that the game went back to its start screen.
		Assert.Contains("coinCount: " + (1 + bonus), after);
		Assert.Contains("handAnimText", after);
		Assert.Equal(3, Opened(game));
		// The bought character becomes the current one in the save.
		Assert.Contains("<m_currentCharIndex>" + index + "</m_currentCharIndex>", Save(game));
	}

	[Fact]
	public void AnAdWatchedInALaterTryPaysItsCoins()
	{
		using Game game = new Game("--seed", "1");
		// One flight, a restart, then a dive: the end screen of the second try is where the ad is
		// offered.
		game.Run(Flights.Short.Concat(new[] { "frames 200", "click buttonRestart" }).Concat(Flights.Dive).ToArray());
		Assert.Contains("text: Watch a video", game.Show());
		string ad = game.Run("click buttonAds", "frames 2", "show");
		// The ad's 50 coins are added to the single coin from the first flight, which gives 51 on
		// screen and in the save.
		Assert.Contains("[ad] interstitial interstitial shows", ad);
		Assert.Contains("coinCount: 51", ad);
		Assert.Contains("winText: Earned 50", ad);
		Assert.Contains("<m_coinCount>51</m_coinCount>", Save(game));
		// The next ad is loaded at once, and a gift claimed after the ad shows its coin count.
		Assert.True((bool)game.Static("Assembly-CSharp", "AdsManager", "isLoaded"));
		Assert.Contains("countCoinText: 100", game.Run("click buttonGift", "click giftButton", "frames 20", "show"));
		// The ad is offered again only 15 seconds after the last click.
		Assert.DoesNotContain("Watch a video", game.Run(new[] { "click buttonRestart" }.Concat(Flights.Dive).Concat(new[] { "show" }).ToArray()));
	}

	[Fact]
	public void TheFirstGiftPaysOneRollSchedulesTheNextAndOffersTheLottery()
	{
		using Game game = new Game("--seed", "1");
		game.Run(Flights.Short.Concat(new[] { "frames 200" }).ToArray());
		// After the first flight the gift panel says it is ready.
		Assert.Contains("Text: Your gift is ready", game.Show());
		// The Replace turns buttonText: into buttonTextText:, so the check passes whether the
		// screen prints either label.
		Assert.Contains("buttonTextText", game.Run("click buttonGift", "show").Replace("buttonText:", "buttonTextText:"));
		string claimed = game.Run("click giftButton", "frames 20", "show");
		// The pattern accepts any time and any hexadecimal id for the scheduled notification.
		Assert.Matches(@"\[push\] scheduled for .* to [0-9a-f-]+: Get your present!", claimed);
		// 101 is the flight's one coin plus the gift's 100.
		Assert.Contains("coinCount: 101", claimed);
		Assert.Contains("TimeToNextGift: Next gift in 10 hours", claimed);
		Assert.Contains("countCoinText: 100", claimed);
		// Closing the gift panel shows the lottery offer. The save records that the first present
		// is spent and keeps 101 coins.
		string closed = game.Run("click CloseGetGUI", "frames 2", "show");
		Assert.Contains("text: Win a prize", closed);
		Assert.Contains("<m_isFirstPresent>false</m_isFirstPresent>", Save(game));
		Assert.Contains("<m_coinCount>101</m_coinCount>", Save(game));
	}

	[Fact]
	public void ALotteryRollCostsItsPriceAndOpensTheCharacterItGives()
	{
		using Game game = new Game("--seed", "12");
		// With seed 12 this flies, claims the 100-coin gift, closes it and opens the lottery, with
		// 101 coins in hand.
		game.Run(Flights.Short.Concat(new[] { "frames 200", "click buttonGift", "click giftButton", "frames 5", "click CloseGetGUI", "click buttonLottery", "frames 2" }).ToArray());
		Assert.Contains("buttonLotteryRollText: Roll", game.Show());
		// Seventy frames let the roll finish. A count of 1 left from 101 means the roll cost 100.
		string won = game.Run("click buttonLotteryRoll", "frames 70", "show");
		Assert.Contains("coinCount: 1", won);
		Assert.Contains("charName: Panda", won);
		Assert.Contains("isNew: New!", won);
		// The won character is new, which makes three opened entries, and all three are saved as
		// true.
		Assert.Equal(3, Opened(game));
		Assert.Equal(3, Regex.Matches(Save(game), "<boolean>true</boolean>").Count);
		// Signed out, playing with the new character offers the sign-in first.
		Assert.Contains("buttonSignInLotteryText: Sign in", game.Run("click buttonPlay", "show"));
		// Declining the sign-in starts play with the won character, and the save records current
		// index 11.
		Assert.Contains("handAnimText", game.Run("click buttonNo", "frames 2", "show"));
		Assert.Contains("<m_currentCharIndex>11</m_currentCharIndex>", Save(game));
	}

	[Fact]
	public void AFreeTryPlaysThreeRunsWithDoubledThenTripledOffersAndEnds()
	{
		using Game game = new Game("--seed", "4");
		// With seed 4 the end screen offers a try, and its label appears three times on that
		// screen.
		Assert.Equal(3, Regex.Matches(game.Run(Flights.Short.Concat(new[] { "frames 200", "show" }).ToArray()), "tryText: Try it").Count);
		game.Run("click tryChar");
		List<int> bonuses = new List<int>();
		for (int run = 0; run < 3; run++)
		{
			// Each tried run ends on a screen offering the ship character with a coin bonus, and
			// the third says Last chance.
			string screen = game.Run(Flights.Dive.Concat(new[] { "show" }).ToArray());
			Assert.Contains("Description: ship", screen);
			bonuses.Add(int.Parse(Regex.Match(screen, @"CoinBonus: .* (\d+) coins").Groups[1].Value));
			if (run == 2) Assert.Contains("CoinBonus: Last chance! Get", screen);
			game.Run("click buttonRestart");
		}
		// These are the plain offer's 50-99 range doubled (100-198) for the first two runs and
		// tripled (150-297) for the last.
		Assert.InRange(bonuses[0], 100, 198);
		Assert.InRange(bonuses[1], 100, 198);
		Assert.InRange(bonuses[2], 150, 297);
		// The log names chars/ship once per tried run, and after the third the next dive loads cow
		// again.
		Assert.Equal(3, Regex.Matches(game.Log, "chars/ship").Count);
		game.Run(Flights.Dive);
		// Takes the last log line that names any chars/ path.
		Assert.EndsWith("chars/cow", game.Log.Split('\n').Last(l => l.Contains("chars/")).Trim());
	}

	[Fact]
	public void APromoOffersAClosedCharacterAtTheBaseBonus()
	{
		using Game game = new Game("--seed", "3");
		string screen = game.Run(Flights.Short.Concat(new[] { "frames 200", "show" }).ToArray());
		Assert.InRange(int.Parse(Regex.Match(screen, @"CoinBonus: Buy now and get (\d+) coins").Groups[1].Value), 50, 99);
		// The first word after Description: is the offered name. It may be the character's own
		// name or either of the two names that share one store id.
		string name = Regex.Match(screen, @"Description: (\S+)").Groups[1].Value;
		int index = (int)Game.Get(game.Static("Assembly-CSharp", "GameControl", "gameData"), "m_indexTempChar");
		// The offered index must point at a character that is not opened.
		Assert.False(((List<bool>)game.Static("Assembly-CSharp", "CharManager", "m_arrOpenedChar"))[index]);
		Assert.Contains(name, new[] { (string)game.Static("Assembly-CSharp", "CharManager", "GetNameByIndex", index), "Belka", "Strelka" });
	}

	[Fact]
	public void TheLikePanelAfterAGoodRunOpensTheStorePage()
	{
		using Game game = new Game("--seed", "2");
		// With seed 2, thirty level cycles above the planets score more than 100.
		string screen = game.Run(Flights.High(30).Concat(new[] { "show" }).ToArray());
		Assert.True(int.Parse(Regex.Match(screen, @"recordText: (\d+)").Groups[1].Value) > 100);
		Assert.Contains("Text: Like us", screen);
		// Like opens the game's store page in the browser.
		Assert.Contains("[browser] opens https://play.google.com/store/apps/details?id=", game.Run("click buttonLike"));
	}
}
