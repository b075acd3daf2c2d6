/*
 * Drives one seeded game per test through text commands and reads the "show" screen back, mostly
 * through Number, to check that a run starts and its distance grows, that a coin and the best
 * distance reach the save file, that a pause freezes the distance, and that a restart moves the
 * kept planets ahead. Each test builds its own Game and disposes it through using. Flights
 * supplies ready-made command sequences that carry a run to the outcome the tests check.
 */
using Xunit;

/// <summary>Start, a run, coins, death, pause and retry, through the host's commands.</summary>
public class RunTests
{

	/// <summary>
	/// Reads one integer field from the screen text, whose lines have the form "name: value".
	/// </summary>
	static int Number(string screen, string name)
	{
		// For "distance: 42" and the name "distance", the prefix is "distance: ", so Substring(10)
		// leaves "42"; First throws if no line has the prefix, and int.Parse throws if the rest is
		// not a whole number.
		string line = screen.Split('\n').First(l => l.StartsWith(name + ": "));
		return int.Parse(line.Substring(name.Length + 2));
	}

	[Fact]
	public void TheFirstTapStartsARunWhoseDistanceCounts()
	{
		using Game game = new Game("--seed", "1");
		game.Run("frames 200", "press", "frames 10");
		string screen = game.Run("release", "frames 5", "show");
		Assert.True(Number(screen, "distance") > 0);
		// Once the run has started, the start screen's character button and first-play hint are
		// gone.
		Assert.DoesNotContain("buttonCharText", screen);
		Assert.DoesNotContain("handFirstTryText", screen);
		Assert.Contains("[analytics] screen Game", game.Log);
		int before = Number(screen, "distance");
		// A second press and release must raise the distance above the earlier reading, so the run
		// goes on from where it was.
		Assert.True(Number(game.Run("press", "frames 5", "release", "frames 5", "show"), "distance") > before);
	}

	[Fact]
	public void ACoinIsTakenAndTheDeathKeepsTheRecord()
	{
		using Game game = new Game("--seed", "1");
		// With seed 1, the short flight and 200 more frames end on the death screen with one coin
		// taken.
		string screen = game.Run(Flights.Short.Concat(new[] { "frames 200", "show" }).ToArray());
		int record = Number(screen, "recordText");
		Assert.Equal(1, Number(screen, "coinCount"));
		Assert.True(record > 0);
		Assert.Contains("buttonRestartText", screen);
		Assert.Contains("text: Watch a video", screen);
		// The local save is XML, and both the coin count and the best distance on screen must
		// appear in it.
		string save = File.ReadAllText(Path.Combine(game.Data, "openCharData.gd"));
		Assert.Contains("<m_coinCount>1</m_coinCount>", save);
		Assert.Contains("<m_distanceMax>" + record + "</m_distanceMax>", save);
		Assert.DoesNotContain("Exception", game.Log);
	}

	[Fact]
	public void PauseStopsTheRunAndAClickResumesIt()
	{
		using Game game = new Game("--seed", "1");
		game.Run("frames 200", "tap", "frames 5");
		string paused = game.Run("click buttonPause", "show");
		Assert.Contains("imagePause: Pause", paused);
		// While paused, 30 more frames leave the distance where it was.
		Assert.Equal(Number(paused, "distance"), Number(game.Run("frames 30", "show"), "distance"));
		string resumed = game.Run("tap", "frames 10", "show");
		Assert.DoesNotContain("imagePause", resumed);
		Assert.True(Number(resumed, "distance") > Number(paused, "distance"));
	}

	[Fact]
	public void RestartKeepsThePlanetsAheadAndPlaysAgainOnceTheLevelIsReady()
	{
		using Game game = new Game("--seed", "1");
		game.Run(Flights.Short.Concat(new[] { "frames 200" }).ToArray());
		game.Run("click buttonRestart", "frames 2");
		// Just after a restart the level is still preloading.
		Assert.True((bool)game.Static("Assembly-CSharp", "GameSetting", "isPreloading"));
		// The planets kept from the last try stand ahead of the new basket, not where the run left them.
		List<object> planets = ((System.Collections.IEnumerable)game.Static("Assembly-CSharp", "planetManager", "planets")).Cast<object>().ToList();
		Assert.True(planets.Count > 1);
		// Every kept planet's x position must lie between -10 and 80.
		Assert.All(planets, p => Assert.InRange(Position(p), -10f, 80f));

		// A tap during preloading shows the hand hint instead of starting the flight.
		Assert.Contains("handAnimText", game.Run("tap", "frames 10", "show"));
		game.Run("frames 40");
		// After 40 more frames preloading has ended, so the next press flies.
		Assert.False((bool)game.Static("Assembly-CSharp", "GameSetting", "isPreloading"));
		string screen = game.Run("press", "frames 10", "release", "frames 10", "show");
		Assert.DoesNotContain("handAnimText", screen);
		Assert.True(Number(screen, "distance") > 0);
	}

	/// <summary>
	/// Reads transform.position.x through Game.Get, one reflected property at a time.
	/// </summary>
	static float Position(object gameObject)
	{
		object position = Game.Get(Game.Get(gameObject, "transform"), "position");
		return (float)Game.Get(position, "x");
	}
}
