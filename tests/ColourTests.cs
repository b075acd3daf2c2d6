/*
 * Runs scene 1 or a seeded level, reads colours back by reflection and turns each into a hue in
 * degrees with the usual RGB-to-HSV formula. Corrected repeats the planets' rule that pushes
 * angles out of the 150-210 band to its edges, so the tests can compute expected hues from a
 * planet's angle.
 */
using System.Reflection;
using Xunit;

/// <summary>The colour tools of scene 1 and the planets' colour triplets.</summary>
public class ColourTests
{
	/// <summary>
	/// For RGBA(1, 0, 0.333), max is r and d is 1, so h = -0.333; times 60 gives -20, and adding
	/// 360 gives 340. For a grey, d is zero and the result is NaN.
	/// </summary>
	static float Hue(object color)
	{
		float r = (float)Game.Get(color, "r"), g = (float)Game.Get(color, "g"), b = (float)Game.Get(color, "b");
		float max = Math.Max(r, Math.Max(g, b)), d = max - Math.Min(r, Math.Min(g, b));
		float h = max == r ? (g - b) / d : max == g ? 2 + (b - r) / d : 4 + (r - g) / d;
		return (h * 60 + 360) % 360;
	}

	/// <summary>
	/// Wraps the angle once into 0-360, then sends 150-180 to 150 and 180-210 to 210. For example,
	/// 170 gives 150, 195 gives 210 and 380 gives 20.
	/// </summary>
	static float Corrected(float angle)
	{
		if (angle < 0) angle += 360;
		if (angle > 360) angle -= 360;
		return angle > 150 && angle <= 180 ? 150 : angle > 180 && angle < 210 ? 210 : angle;
	}

	[Fact]
	public void SceneOneShowsTheWheelAndTheHueTriplet()
	{
		using Game game = new Game("--scene", "1");
		string screen = game.Run("frames 2", "show");
		Assert.Contains("wheel: 121 vertices", screen);
		Assert.Contains("wheel colour 20: RGBA(1.000, 0.000, 1.000, 1.000)", screen);
		Assert.Contains("wheel colour 60: RGBA(0.000, 1.000, 1.000, 1.000)", screen);
		Assert.Contains("creater: RGBA(1.000, 0.167, 0.000, 1.000)", screen);
		Assert.Contains("Temp1: RGBA(1.000, 0.000, 0.333, 1.000)", screen);
		Assert.Contains("Temp2: RGBA(1.000, 0.667, 0.000, 1.000)", screen);
	}

	[Fact]
	public void TheCreaterWrapsTheHuesAcrossZeroAndThreeSixty()
	{
		using Game game = new Game("--scene", "1");
		object creater = game.Component("creater", "ColorCreater");
		// An angle of 350 puts the triplet 30 degrees either side, at 320 and at 380, which wraps
		// to 20.
		creater.GetType().GetField("m_angle").SetValue(creater, 350f);
		game.Run("frames 1");
		Assert.Equal(320f, Hue(Game.Get(game.Component("Temp1", "SpriteRenderer"), "color")), 2);
		Assert.Equal(20f, Hue(Game.Get(game.Component("Temp2", "SpriteRenderer"), "color")), 2);
	}

	[Fact]
	public void GetColorByAngleBlendsAcrossItsSectorAndThrowsOutsideTheCircle()
	{
		using Game game = new Game("--scene", "1");
		game.Run("frames 1");
		Func<float, object> at = angle => game.Static("Assembly-CSharp", "ColorWheel", "GetColorByAngle", angle);
		// Hue falls as the angle rises: 30 gives 330 and 90 gives 270. Angles of 360 and -1 throw,
		// and reflection wraps the exception.
		Assert.Equal(0f, Hue(at(0f)), 2);
		Assert.Equal(330f, Hue(at(30f)), 2);
		Assert.Equal(300f, Hue(at(60f)), 2);
		Assert.Equal(270f, Hue(at(90f)), 2);
		Assert.Throws<TargetInvocationException>(() => at(360f));
		Assert.Throws<TargetInvocationException>(() => at(-1f));
	}

	[Fact]
	public void PlanetTripletsStepEitherSideAndStayOutOfTheCyanBand()
	{
		using Game game = new Game("--seed", "5");
		game.Run("frames 1");
		object planet = ((System.Collections.IEnumerable)game.Static("Assembly-CSharp", "planetManager", "planets")).Cast<object>().Last();
		object setting = Game.ComponentOf(planet, "planetSetting");
		bool band = false;
		// Calls GetColor 300 times on one planet and reads its angle after each call. band
		// requires at least one angle to land exactly on an edge of the band.
		for (int i = 0; i < 300; i++)
		{
			List<object> colors = ((System.Collections.IEnumerable)game.Static("Assembly-CSharp", "ColorManager", "GetColor", planet)).Cast<object>().ToList();
			float angle = (float)Game.Get(setting, "angle");
			Assert.Equal(30f, (float)Game.Get(setting, "addAngle"));
			Assert.False(angle > 150 && angle < 210);
			band |= angle == 150 || angle == 210;
			// The first colour's hue is the angle itself, and the other two use the corrected
			// angle 30 degrees below and above, each taken modulo 360.
			Assert.Equal(angle % 360, Hue(colors[0]), 1);
			Assert.Equal(Corrected(angle - 30) % 360, Hue(colors[1]), 1);
			Assert.Equal(Corrected(angle + 30) % 360, Hue(colors[2]), 1);
		}
		Assert.True(band);
	}
}
