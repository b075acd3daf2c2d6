/// <summary>Typed command sequences that fly the character, as a player would.</summary>
static class Flights
{
	/// <summary>
	/// Waits for the level to settle, climbs a little and flies level (equal climbs and dives of ten
	/// physics steps) through a coin of the first planet into the next one (with --seed 1).
	/// </summary>
	public static readonly string[] Short = new[] { "frames 200", "press", "frames 19", "release", "frames 19", "press", "frames 5" }
		.Concat(Level(8)).ToArray();

	/// <summary>Equal climbs and dives: the height stays as it is.</summary>
	public static IEnumerable<string> Level(int cycles)
	{
		return Enumerable.Repeat(new[] { "release", "frames 11", "press", "frames 11" }, cycles).SelectMany(x => x);
	}

	/// <summary>Climbs above the planets and flies level for the cycles given (about four units each), then dives.</summary>
	public static string[] High(int cycles)
	{
		return new[] { "frames 200", "press", "frames 35", "release", "frames 35", "press", "frames 23", "release", "frames 23", "press", "frames 5" }
			.Concat(Level(cycles)).Concat(new[] { "release", "frames 300" }).ToArray();
	}

	/// <summary>After a restart: waits for the level, taps once and lets the character dive to its end.</summary>
	public static readonly string[] Dive = { "frames 60", "tap", "frames 400" };
}
