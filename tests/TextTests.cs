/*
 * Checks the localization table through the screen text and reflected components. It covers
 * translated labels, a number kept inside a phrase, a character name shown in capitals, the
 * "Error" result for an unknown id, and the bold font used after switching the saved language to
 * Russian.
 */
using Xunit;

/// <summary>The localization table and the texts that use it.</summary>
public class TextTests
{
	[Fact]
	public void TextsAreTranslatedWordByWordWithNumbersKeptAndNamesInCapitals()
	{
		using Game game = new Game("--seed", "1");
		string screen = game.Run("frames 2", "show");
		Assert.Contains("record: Record", screen);
		Assert.Contains("buttonCharText: Characters", screen);
		// The number 10 survives translation inside the phrase.
		Assert.Equal("Next gift in 10 hours", Game.Get(game.Component("TimeToNextGift", "Text"), "text"));
		object shown = Game.Get(game.Component("CharManager", "CharManager"), "m_charAnim");
		object data = Game.ComponentOf(shown, "CharData");
		Assert.Equal("COW", Game.Get(data, "m_displayedName"));
		// An unknown id with the NULL language gives "Error".
		Assert.Equal("Error", game.Static("Assembly-CSharp", "Localization", "GetText", "no_such_id", game.EnumValue("Assembly-CSharp", "Language", "NULL")));
		// Relocalizing, as after a change of language, translates the ids again, not the words shown.
		game.Static("Assembly-CSharp", "Localization", "Relocalize", new object[] { null });
		Assert.Contains("record: Record", game.Show());
	}

	[Fact]
	public void CyrillicLanguagesAreBold()
	{
		string data = Game.NewDataDir();
		// The first launch writes a save with English, which is then edited to Russian before the
		// second launch.
		using (Game first = new Game("--data", data)) first.Run("frames 1");
		string file = Path.Combine(data, "openCharData.gd");
		File.WriteAllText(file, File.ReadAllText(file).Replace("<m_lang>EN</m_lang>", "<m_lang>RU</m_lang>"));
		using Game game = new Game("--data", data);
		game.Run("frames 2");
		// Both labels turn bold and use Arial under Russian.
		Assert.Equal("Bold", Game.Get(game.Component("record", "Text"), "fontStyle").ToString());
		Assert.Equal("Arial.ttf", Game.Get(Game.Get(game.Component("record", "Text"), "font"), "name"));
		Assert.Equal("Bold", Game.Get(game.Component("coinCount", "Text"), "fontStyle").ToString());
	}
}
