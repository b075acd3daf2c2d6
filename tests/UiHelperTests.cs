using Xunit;

/// <summary>The UI helpers the scene's buttons and texts carry.</summary>
public class UiHelperTests
{
	static float X(object component, string property)
	{
		return (float)Game.Get(Game.Get(Game.Get(component, "transform"), property), "x");
	}

	[Fact]
	public void TheHelpersOnButtonsTextsAndTrailsDoTheirPart()
	{
		using Game game = new Game("--seed", "1");
		game.Run("frames 3", "tap", "frames 10", "click buttonPause", "tap", "frames 2");

		// ClickButton gave the pause button its own sound, which plays the release click last.
		object source = game.Component("buttonPause", "AudioSource");
		Assert.Equal("clickUp", Game.Get(Game.Get(source, "clip"), "name"));
		// ChangeIngmaeInfo moved the line left of the distance text by its width and 15.
		Assert.Equal(-115f, X(game.Component("line", "RectTransform"), "localPosition"));
		// TrailLayer: a trail without a sprite takes the script's sorting layer and order.
		object trail = game.Component("trail", "TrailRenderer");
		Assert.Equal("front", Game.Get(trail, "sortingLayerName"));
		Assert.Equal(0, Game.Get(trail, "sortingOrder"));
		Assert.True((bool)game.Static("Assembly-CSharp", "HeyzapManager", "m_isCreated"));
		// circleMesh gave its filter and its collider the fan of 50 edges around the centre.
		object mesh = Game.Get(game.Component("circle", "MeshFilter"), "mesh");
		Assert.Equal(51, ((Array)Game.Get(mesh, "vertices")).Length);
		Assert.Same(mesh, Game.Get(game.Component("circle", "MeshCollider"), "sharedMesh"));
		Assert.DoesNotContain("Exception", game.Log);
	}

	[Fact]
	public void ButtonTextStatesColoursTheLabelWhilePressed()
	{
		using Game game = new Game();
		game.Run("frames 2");
		object states = game.Component("buttonChar", "ButtonTextStates");
		object label = game.Component("buttonCharText", "Text");
		states.GetType().GetMethod("ButtonDown").Invoke(states, null);
		Assert.Equal(0.5f, (float)Game.Get(Game.Get(label, "color"), "r"));
		states.GetType().GetMethod("ButtonUp").Invoke(states, null);
		Assert.Equal(1f, (float)Game.Get(Game.Get(label, "color"), "r"));
	}
}
