/*
 * Checks that text and voice sound names follow the UI culture set before Loca.LoadStrings: German
 * text where German has its own, English otherwise, a placeholder for an unknown tag, and sound
 * names ending in the language code.
 */
using System.Globalization;
using Xunit;

public class LocalizationTests : GameTestBase
{
	[Fact]
	public void StringsAndSoundsFollowTheSystemLanguage()
	{
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		Loca.LoadStrings();
		Assert.Equal("Perfect", Loca.Get("CARD_PLAYED_PERFECT"));
		Assert.Equal("voice_left_en", Loca.GetSound("voice_left"));
	}

	[Fact]
	public void GermanFallsBackToEnglishAndAnUnknownTagShowsAPlaceholder()
	{
		CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
		Loca.LoadStrings();
		Assert.Equal("Perfekt", Loca.Get("CARD_PLAYED_PERFECT"));
		Assert.Equal("Boost", Loca.Get("CARD_PLAYED_BOOST"));
		Assert.Equal("????", Loca.Get("NO_SUCH_TAG"));
		Assert.Equal("voice_left_de", Loca.GetSound("voice_left"));
	}
}
