/*
 * Clicks the debug buttons and presses the debug keys of a fresh launch. It then checks the coins,
 * the opened list, the save and AnimatorManager.currentState.
 */
using Xunit;

/// <summary>The debug controls the scripts offer.</summary>
public class DebugControlTests
{
	static List<bool> Opened(Game game) { return (List<bool>)game.Static("Assembly-CSharp", "CharManager", "m_arrOpenedChar"); }

	[Fact]
	public void TheCoinSliderAndTheOpenCloseAndResetControls()
	{
		using Game game = new Game();
		game.Run("frames 2");
		// The coin slider sets the count to 10000.
		Assert.Contains("coinCount: 10000", game.Run("click coinSlider", "show"));
		game.Run("click buttonOpenAll");
		Assert.All(Opened(game), Assert.True);
		game.Run("click buttonCloseAll");
		Assert.Equal(new[] { true, true }.Concat(Enumerable.Repeat(false, 10)), Opened(game));
		// Key R in the character menu resets the opened list to its default of two.
		game.Run("click buttonChar", "frames 2", "key R");
		Assert.Equal(new[] { true, true }.Concat(Enumerable.Repeat(false, 10)), Opened(game));
		// The reset keeps a character for the random slot, so the reloaded scene has one to show.
		game.Run("click buttonBack", "click buttonRestart", "frames 2");
		Assert.DoesNotContain("Exception", game.Log);
		game.Run("click buttonResetGift");
		// The gift reset sets the first present back to true in the save.
		Assert.Contains("<m_isFirstPresent>true</m_isFirstPresent>", File.ReadAllText(Path.Combine(game.Data, "openCharData.gd")));
		// The label prints the frame time in milliseconds and the frames per second.
		Assert.Matches(@"label: [\d.]+ ms \(\d+ fps\)", game.Show());
	}

	[Fact]
	public void TheNumberKeysSetTheAnimationStates()
	{
		using Game game = new Game();
		game.Run("frames 2", "key Alpha4");
		// isScared returns to nomal after one frame, and isGetCoin returns within thirty frames.
		Assert.Equal("isScared", game.Static("Assembly-CSharp", "AnimatorManager", "currentState"));
		game.Run("frames 1");
		Assert.Equal("nomal", game.Static("Assembly-CSharp", "AnimatorManager", "currentState"));
		game.Run("key Alpha2");
		Assert.Equal("isGetCoin", game.Static("Assembly-CSharp", "AnimatorManager", "currentState"));
		game.Run("frames 30");
		Assert.Equal("nomal", game.Static("Assembly-CSharp", "AnimatorManager", "currentState"));
		// Alpha3 adds one coin, and Alpha1 sets isDead.
		Assert.Contains("coinCount: 1", game.Run("key Alpha3", "show"));
		game.Run("key Alpha1");
		Assert.Equal("isDead", game.Static("Assembly-CSharp", "AnimatorManager", "currentState"));
	}
}
