/*
 * Checks the coin chain through planetSetting's public methods. It looks at which planet's coins
 * show the chain sprite, and at when removing all of a planet's coins adds one more to
 * CharManager.coin. After the short flight one coin has been picked, so the counts start at 1.
 */
using Xunit;

/// <summary>The coin chain of planetSetting: one planet holds it, and its last coin pays one more.</summary>
public class CoinRuleTests
{
	static object Of(object gameObject, string type) { return Game.ComponentOf(gameObject, type); }

	static List<object> Coins(object planet)
	{
		object setting = Of(planet, "planetSetting");
		// Copies GetCoins into a list, so the loops below can remove coins while they walk the
		// copy.
		return ((System.Collections.IEnumerable)setting.GetType().GetMethod("GetCoins").Invoke(setting, null)).Cast<object>().ToList();
	}

	static bool InChain(object coin)
	{
		// Compares the two sprite objects: a coin is in the chain when its renderer shows the
		// chain sprite.
		return Game.Get(Of(coin, "SpriteRenderer"), "sprite") == Game.Get(Of(coin, "CoinSetting"), "m_coinInChainSprite");
	}

	static void Call(object planet, string method, params object[] args)
	{
		object setting = Of(planet, "planetSetting");
		setting.GetType().GetMethod(method).Invoke(setting, args);
	}

	[Fact]
	public void TheChainPassesToTheLastPlanetTouchedAndOnlyAnUnbrokenOnePaysTheBurst()
	{
		using Game game = new Game("--seed", "1");
		game.Run(Flights.Short);
		Assert.Equal(1, game.Static("Assembly-CSharp", "CharManager", "coin"));
		object manager = game.Component("PlanetManager", "planetManager");
		object first = Game.Get(manager, "prevPlanetWithChain");
		Assert.All(Coins(first), c => Assert.True(InChain(c)));

		// Finds another planet through the planets of the coins the manager lists.
		object other = ((System.Collections.IEnumerable)Game.Get(manager, "m_arrCoins")).Cast<object>()
			.Select(c => Game.Get(Of(c, "CoinSetting"), "m_planet")).First(p => p != first);
		Call(other, "SetCoinChain");
		Assert.All(Coins(first), c => Assert.False(InChain(c)));
		Assert.All(Coins(other), c => Assert.True(InChain(c)));

		// Emptying the first planet, whose chain moved away, leaves the count at 1. Emptying the
		// chained planet pays one more, giving 2.
		foreach (object coin in Coins(first)) Call(first, "RemoveCoin", coin);
		Assert.Equal(1, game.Static("Assembly-CSharp", "CharManager", "coin"));
		foreach (object coin in Coins(other)) Call(other, "RemoveCoin", coin);
		Assert.Equal(2, game.Static("Assembly-CSharp", "CharManager", "coin"));
	}
}
