/*
 * Calls CharManager's statics by reflection to check three rules: how the opened list is fitted to
 * twelve characters, what OpenChar returns and saves, and how a saved free try is spent at launch.
 * The try tests edit the save between two launches on one data folder, so the second launch reads
 * the edited values.
 */
using System.Reflection;
using Xunit;

/// <summary>The rules of the opened characters and of a free try, through CharManager.</summary>
public class CharacterRuleTests
{
	/// <summary>
	/// Returns the live static list, read again after each call.
	/// </summary>
	static List<bool> Opened(Game game) { return (List<bool>)game.Static("Assembly-CSharp", "CharManager", "m_arrOpenedChar"); }

	[Fact]
	public void TheOpenedListIsDefaultedCutAndPaddedToTheCharacters()
	{
		using Game game = new Game();
		// One frame lets the game load before its statics are called.
		game.Run("frames 1");
		// new object[] { null } passes one null argument. The list then defaults to two opened
		// entries followed by ten closed ones.
		game.Static("Assembly-CSharp", "CharManager", "SetOpenCharArray", new object[] { null });
		Assert.Equal(new[] { true, true }.Concat(Enumerable.Repeat(false, 10)), Opened(game));
		// Twenty entries are cut to twelve, and three are padded with false up to twelve.
		game.Static("Assembly-CSharp", "CharManager", "SetOpenCharArray", Enumerable.Repeat(true, 20).ToList());
		Assert.Equal(Enumerable.Repeat(true, 12), Opened(game));
		game.Static("Assembly-CSharp", "CharManager", "SetOpenCharArray", new List<bool> { true, false, true });
		Assert.Equal(new[] { true, false, true }.Concat(Enumerable.Repeat(false, 9)), Opened(game));
	}

	[Fact]
	public void OpenCharSaysWhetherItOpenedAndRefusesAnIndexOutsideTheList()
	{
		using Game game = new Game();
		game.Run("frames 1");
		// Index 1 is already open, so it returns false. Index 5 opens and returns true, then
		// returns false the second time, and the save already holds the change.
		Assert.False((bool)game.Static("Assembly-CSharp", "CharManager", "OpenChar", 1));
		Assert.True((bool)game.Static("Assembly-CSharp", "CharManager", "OpenChar", 5));
		Assert.False((bool)game.Static("Assembly-CSharp", "CharManager", "OpenChar", 5));
		Assert.Contains("<boolean>true</boolean>", File.ReadAllText(Path.Combine(game.Data, "openCharData.gd")));
		// Twelve is past the last index. Reflection wraps the ArgumentOutOfRangeException in a
		// TargetInvocationException.
		TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => game.Static("Assembly-CSharp", "CharManager", "OpenChar", 12));
		Assert.IsType<ArgumentOutOfRangeException>(e.InnerException);
	}

	static Game WithTry(int index, int tries)
	{
		// The first launch only writes the default save, which holds -1 for no tried character and
		// 0 tries. The Replace calls then rewrite those two values.
		string data = Game.NewDataDir();
		using (Game first = new Game("--data", data)) first.Run("frames 1");
		string file = Path.Combine(data, "openCharData.gd");
		File.WriteAllText(file, File.ReadAllText(file)
			.Replace("<m_indexTempChar>-1</m_indexTempChar>", "<m_indexTempChar>" + index + "</m_indexTempChar>")
			.Replace("<m_tryCount>0</m_tryCount>", "<m_tryCount>" + tries + "</m_tryCount>"));
		return new Game("--data", data);
	}

	[Fact]
	public void EachLaunchSpendsATryAndTheLastOneIsTheLastChance()
	{
		// Three tries: the launch spends one, leaving two, loads jelly for index 3, and does not
		// set the last chance yet.
		using (Game game = WithTry(3, 3))
		{
			Assert.Contains("chars/jelly", game.Log);
			Assert.Equal(2, Game.Get(game.Static("Assembly-CSharp", "GameControl", "gameData"), "m_tryCount"));
			Assert.False((bool)game.Static("Assembly-CSharp", "CharManager", "m_lastChance"));
		}
		// With two tries left, the launch still loads jelly and sets the last chance.
		using (Game game = WithTry(3, 2))
		{
			Assert.Contains("chars/jelly", game.Log);
			Assert.True((bool)game.Static("Assembly-CSharp", "CharManager", "m_lastChance"));
		}
		// With one try left the try is over: cow loads, and the tried index returns to -1.
		using (Game game = WithTry(3, 1))
		{
			Assert.Contains("chars/cow", game.Log);
			Assert.Equal(-1, Game.Get(game.Static("Assembly-CSharp", "GameControl", "gameData"), "m_indexTempChar"));
		}
	}
}
