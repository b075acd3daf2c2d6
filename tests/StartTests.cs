/*
 * Gives each test a fresh data folder from Game.NewDataDir, so the save file starts absent or
 * deliberately broken. It then checks what the first launch writes and how a later launch in the
 * same folder reads it.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartWritesTheDefaultsAndShowsTheFirstPlayHandOnce()
	{
		string data = Game.NewDataDir();
		using (Game game = new Game("--data", data, "--seed", "1"))
		{
			string screen = game.Run("frames 2", "show");
			Assert.Contains("handFirstTryText: Tap and hold to fly up", screen);
			Assert.DoesNotContain("handAnimText", screen);
			Assert.Contains("coinCount: 0", screen);
			Assert.Contains("[analytics] event chars/cow", game.Log);
		}
		// The save is read after disposal and must already mark the first play as done.
		string save = File.ReadAllText(Path.Combine(data, "openCharData.gd"));
		Assert.Contains("<m_isFirstPlay>false</m_isFirstPlay>", save);
		Assert.Contains("<m_indexTempChar>-1</m_indexTempChar>", save);

		// A second launch on the same folder shows the ordinary tap hint instead of the first-play
		// one.
		using (Game again = new Game("--data", data, "--seed", "1"))
		{
			string screen = again.Run("frames 2", "show");
			Assert.Contains("handAnimText: Tap", screen);
			Assert.DoesNotContain("handFirstTryText", screen);
		}
	}

	[Fact]
	public void AnUnreadableSaveFileIsReplacedByDefaults()
	{
		string data = Game.NewDataDir();
		// Text that is not XML must not stop the launch, and it is overwritten with a default
		// GameData document.
		File.WriteAllText(Path.Combine(data, "openCharData.gd"), "not xml");
		using (Game game = new Game("--data", data))
		{
			game.Run("frames 1");
		}
		Assert.Contains("<GameData", File.ReadAllText(Path.Combine(data, "openCharData.gd")));
	}
}
