/*
 * Checks game startup: without a licence an error popup shows and OK quits, and with one the main
 * menu lists five buttons.
 */
using Xunit;

[Collection("game")]
public class StartTests
{
	[Fact]
	public void WithoutLicenceThePopupShowsAndOkQuits()
	{
		string output = GameSession.Play("show\nclick OKButton\n", grantLicence: false);
		Assert.Contains("Please make sure that the Steam client is running", output);
		Assert.Contains("application quit", output);
	}

	[Fact]
	public void WithLicenceTheMainMenuShowsItsFiveButtons()
	{
		string output = GameSession.Play(GameSession.ToMainMenu + "show\n");
		string menu = output.Substring(output.LastIndexOf("> show"));
		// Comparing upper-cased text makes the check independent of how the buttons are
		// capitalized.
		foreach (string button in new[] { "SINGLE PLAYER", "MULTIPLAYER", "PREFERENCES", "ABOUT", "EXIT" })
			Assert.Contains(button, menu.ToUpperInvariant());
	}
}
