/*
 * Reads GameEventManager's offer panels after seeded flights and checks their order, count and
 * heights. It also checks when the lottery can be opened and rolled, and how purchaseID maps names
 * and indexes to store ids.
 */
using System.Reflection;
using Xunit;

/// <summary>The rules the offers after a run rest on.</summary>
public class EventRuleTests
{
	/// <summary>
	/// Returns the panels' names and, through heights, their local y values in the same order.
	/// </summary>
	static List<string> Panels(Game game, out List<float> heights)
	{
		List<object> events = ((System.Collections.IEnumerable)game.Static("Assembly-CSharp", "GameEventManager", "m_arrEvent")).Cast<object>().ToList();
		heights = events.Select(e => (float)Game.Get(Game.Get(Game.Get(e, "transform"), "localPosition"), "y")).ToList();
		return events.Select(e => (string)Game.Get(e, "name")).ToList();
	}

	[Fact]
	public void OffersComeInTheirOrderAtMostThreeAndATryOrPromoComesAlone()
	{
		using (Game game = new Game("--seed", "4"))
		{
			string screen = game.Run(Flights.High(30).Concat(new[] { "show" }).ToArray());
			// With seed 4 there are three panels, placed 70 apart from 50 down to -90, and no like
			// panel.
			Assert.Equal(new[] { "lottery", "gameEventAds", "eventGift" }, Panels(game, out List<float> heights));
			Assert.Equal(new[] { 50f, -20f, -90f }, heights);
			Assert.DoesNotContain("Like us", screen);
		}
		using (Game game = new Game("--seed", "1"))
		{
			game.Run(Flights.High(30));
			// A purchase offer comes alone and sits at -20, the second slot's height.
			Assert.Equal(new[] { "buyChar(Clone)" }, Panels(game, out List<float> heights));
			Assert.Equal(new[] { -20f }, heights);
		}
		using (Game game = new Game("--seed", "3"))
		{
			game.Run(Flights.High(30));
			Assert.Equal(new[] { "tryCharMain(Clone)" }, Panels(game, out _));
		}
	}

	[Fact]
	public void TheLotteryOpensAndRollsOnlyWhenARollCanBePaid()
	{
		using (Game game = new Game("--seed", "1"))
		{
			game.Run(Flights.Short.Concat(new[] { "frames 200" }).ToArray());
			// With one coin the panel says 99 more are needed, so a roll costs 100, and the
			// machine opens without its roll button.
			Assert.Contains("text: 99 more needed", game.Show());
			Assert.DoesNotContain("buttonLotteryRollText", game.Run("click buttonLottery", "frames 2", "show"));
			// The slider gives 10000 coins, and the roll button then appears.
			game.Run("click coinSlider", "click buttonLottery", "frames 2");
			Assert.Contains("buttonLotteryRollText: Roll", game.Show());
		}
		using (Game game = new Game("--seed", "12"))
		{
			// Back at the machine after a roll that left one coin, the roll button takes nothing.
			game.Run(Flights.Short.Concat(new[] { "frames 200", "click buttonGift", "click giftButton", "frames 5", "click CloseGetGUI", "click buttonLottery", "frames 2", "click buttonLotteryRoll", "frames 70" }).ToArray());
			Assert.Contains("coinCount: 1", game.Run("click buttonBackWin", "click buttonLotteryRoll", "frames 70", "show"));
		}
	}

	[Fact]
	public void StoreIdsComeFromTheTableWithTheirExceptions()
	{
		using Game game = new Game();
		game.Run("frames 1");
		// GetStoreID takes a name or an index. Belka and Strelka share one id, parrot has no
		// prefix, and Fox keeps its capital letter.
		Func<object, object> id = name => game.Static("Assembly-CSharp", "purchaseID", "GetStoreID", name);
		Assert.Equal("flyplanets.belka_strelka", id("Belka"));
		Assert.Equal("flyplanets.belka_strelka", id("Strelka"));
		Assert.Equal("parrot", id("parrot"));
		Assert.Equal("flyplanets.owl", id("Owl"));
		Assert.Equal("flyplanets.Fox", id("Fox"));
		Assert.Equal("flyplanets.cow", id(0));
		// Count, read as a static, is passed as an index one past the last, and reflection wraps
		// the exception it throws.
		Assert.Throws<TargetInvocationException>(() => id(game.Static("Assembly-CSharp", "purchaseID", "Count")));
	}
}
