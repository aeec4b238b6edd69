/*
 * Drives the game through scripted UI command strings passed to GameSession.Play, then checks both
 * the text that each "show" command dumps and the live game objects. The scripts are built by
 * concatenating fragments in the order the game presents its screens: main menu, new game setup,
 * first-turn popups, then one or more season ends. Expected funds and budgets are read from the
 * agency's Constants XML file, in the attribute for the difficulty index. Every test starts with
 * NewSaveFolder, so save files and autosave counts are only those of that test, and xUnit runs the
 * classes of the "game" collection one at a time.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

[Collection("game")]
public class NewGameAndSeasonsTests
{
	// Agency established, advisor introduction, budget information.
	const string FirstTurnPopups = "click ProceedButton\nwait 1\nshow\nclick ProceedButton\nwait 1\nshow\nclick OKButton\nwait 1\n";
	/// <summary>
	/// Ends the season, confirms it, then processes the news; later assertions cut the output at
	/// "&gt; click ProcessButton", so the map dumped after processing is whatever text follows that
	/// marker.
	/// </summary>
	const string EndSeason = "click WMEndSeasonButtonER\nwait 1\nshow\nclick YesButton\nwait 3\nshow\nclick ProcessButton\nwait 1\nshow\n";
	// Moon decision (race campaigns only), then the two budget messages of the second turn.
	const string SecondTurnPopups = "click ProceedButton\nwait 1\nclick OKButton\nwait 1\nclick OKButton\nwait 1\n";
	/// <summary>
	/// Opens the load screen, picks an entry and loads it; the save-edit test cuts the output at
	/// "&gt; click LoadButton" to find the screen that appears once loading has finished.
	/// </summary>
	const string LoadAutoSave = "click SinglePlayerButton\nclick LoadGameButton\nwait 1\nclick 0 2\nclick LoadButton\nwait 2\nshow\n";

	/// <summary>
	/// A null mode or difficulty button leaves out that click, so the radio checked when the screen
	/// opens is the one used. A "show" follows each setup screen so that its description label can
	/// be asserted.
	/// </summary>
	static string NewGame(string modeButton, string difficultyButton = "NormalButton")
	{
		return GameSession.ToMainMenu + "click SinglePlayerButton\nclick NewGameButton\n" + (modeButton == null ? "" : "click " + modeButton + "\n") + "show\nclick ProceedButton\n"
			+ (difficultyButton == null ? "" : "click " + difficultyButton + "\n") + "show\nclick StartButton\nwait 1\nshow\n";
	}

	/// <summary>
	/// Loads Constants-&lt;agency&gt;.xml from a path relative to the working directory and runs
	/// the XPath "Constants/" + path. It returns the first matching node, or null when nothing
	/// matches.
	/// </summary>
	static XmlNode Constants(string agency, string path)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load("Assets/Scripts/Data Scripts/General Container/Constants-" + agency + ".xml");
		return doc.SelectSingleNode("Constants/" + path);
	}

	/// <summary>
	/// Reads the attribute "Value" + difficulty, for example Value2 for the Hard rows of the
	/// theory, and parses it with float.Parse in the current culture.
	/// </summary>
	static float Constant(string agency, string name, int difficulty)
	{
		return float.Parse(Constants(agency, name).Attributes["Value" + difficulty].Value);
	}

	/// <summary>
	/// Returns everything from the last occurrence of the marker onward, so a repeated command
	/// selects the final screen. A marker missing from the output makes LastIndexOf return -1, and
	/// Substring then throws.
	/// </summary>
	static string Tail(string output, string from) { return output.Substring(output.LastIndexOf(from)); }

	/// <summary>
	/// Each row pairs a mode button with the GameMode and agency it should produce, and a
	/// difficulty button with the index of the Value attribute that holds its constants (Normal 1,
	/// Hard 2, BuzzHard 3).
	/// </summary>
	[Theory]
	[InlineData("NASACampaignButton", GameModeT.GameMode.CampaignRTTM, SpaceAgencyT.NASA, "HardButton", 2)]
	[InlineData("SovietCampaignButton", GameModeT.GameMode.CampaignRTTM, SpaceAgencyT.Soviet, "NormalButton", 1)]
	[InlineData("GSACampaignButton", GameModeT.GameMode.CampaignGSA, SpaceAgencyT.GSA, "BuzzHardButton", 3)]
	[InlineData("NASASandboxButton", GameModeT.GameMode.Sandbox, SpaceAgencyT.NASA, "NormalButton", 1)]
	[InlineData("SovietSandboxButton", GameModeT.GameMode.Sandbox, SpaceAgencyT.Soviet, "HardButton", 2)]
	[InlineData("GSASandboxButton", GameModeT.GameMode.Sandbox, SpaceAgencyT.GSA, "NormalButton", 1)]
	public void ANewGameOfEachModeReachesTheWorldMapWithTheConstantsFunds(string modeButton, GameModeT.GameMode mode, SpaceAgencyT agency, string difficultyButton, int difficulty)
	{
		GameSession.NewSaveFolder();
		// The GSA campaign adds a campaign objective message to the first turn's popups.
		string output = GameSession.Play(NewGame(modeButton, difficultyButton) + FirstTurnPopups + "click OKButton\nwait 1\nshow\n");
		// Both description labels appear in the dumps taken after the mode and difficulty screens,
		// before the game starts.
		Assert.Matches("GameModeDescriptionLabel \"[^\"]+\"", output);
		Assert.Matches("DifficultyLevelDescriptionLabel \"[^\"]+\"", output);
		// The last "show" comes after the final OK, so this tail is the world map of the first
		// turn.
		string map = Tail(output, "> show");
		Assert.Contains("DateValueLabel \"Q1.1955\"", map);
		Assert.Contains(agency + " Space complex", map);
		foreach (string building in new[] { "HQButton", "VABButton", "PAOButton", "SETCenterButton", "LowerRightButton" })
			Assert.Contains(building + " [button]", map);
		float funds = Constant(agency.ToString(), "PlayerInitialFunds", difficulty);
		// The label holds more text after the funds, so only its start, formatted to one decimal
		// as in the dump, is matched.
		Assert.Contains("BudgetAndFixedCostsValueLabel \"" + funds.ToString("0.0"), map);
		Assert.Equal(funds, GameSession.Player.Player.Funds);
		Assert.Equal(Constant(agency.ToString(), "InitialBudgetPerSeason", difficulty), GameSession.World.CurrentBudgetPerSeason);
		Assert.Equal(mode, GameSession.World.GameMode);
		Assert.Equal(agency, GameSession.Player.Player.SpaceAgency);
	}

	[Fact]
	public void ANewGameStartedWithNothingChosenTakesTheRadiosCheckedAtOpeningNASACampaignAtNormal()
	{
		GameSession.NewSaveFolder();
		string output = GameSession.Play(NewGame(null, null));
		// (.|\n)* lets the match run across lines, so the checked radio has to come before the
		// description in the output.
		Assert.Matches("NASACampaignButton \\[x\\](.|\n)*GameModeDescriptionLabel \"[^\"]+\"", output);
		Assert.Matches("NormalButton \\[x\\](.|\n)*DifficultyLevelDescriptionLabel \"[^\"]+\"", output);
		Assert.Contains("DateValueLabel \"Q1.1955\"", Tail(output, "> show"));
		Assert.Equal(GameModeT.GameMode.CampaignRTTM, GameSession.World.GameMode);
		Assert.Equal(DifficultyLevelT.Normal, GameSession.World.DifficultyLevel);
		Assert.Equal(Constant("NASA", "PlayerInitialFunds", 1), GameSession.Player.Player.Funds);
		Assert.DoesNotContain("[error]", output);
	}

	[Fact]
	public void TwoSeasonsEndedGiveTheNextPeriodsAnAutosaveAndFundsLessTheFixedCosts()
	{
		GameSession.NewSaveFolder();
		string output = GameSession.Play(NewGame("NASACampaignButton") + FirstTurnPopups + EndSeason + SecondTurnPopups + EndSeason);
		Assert.Contains("Space agency established", output);
		Assert.Contains("Your advisor", output);
		Assert.Contains("Budget information", output);
		Assert.Contains("SET engineers have no assignment", output);
		Assert.Contains("ETInterseasonOverlay", output);
		Assert.Contains("Opponent programs", output);
		// Splitting on the processing click and skipping the text before the first one leaves
		// maps[0] as the output after the first season and maps[1] as the output after the second.
		string[] maps = output.Split("> click ProcessButton").Skip(1).ToArray();
		Assert.Contains("DateValueLabel \"Q2.1955\"", maps[0]);
		Assert.Contains("The Moon", maps[0]);
		Assert.Contains("DateValueLabel \"Q3.1955\"", maps[1]);
		// One autosave is written per season ended in 1955, so two files match this pattern.
		Assert.Equal(2, Directory.GetFiles(GameSession.SaveFolder, "AutoSave-*-1955-?.xml").Length);

		Player player = GameSession.Player.Player;
		GameWorld world = GameSession.World;
		float fixedCosts = player.ComputeFixedCosts(world.ProgramsManagerRef, world.SpaceComplexDataManagerRef);
		Assert.True(fixedCosts > 0);
		// Each ended season adds the budget and takes away the fixed costs computed now. For
		// example, initial funds of 400 with a budget of 100 and fixed costs of 30 would give 400
		// + 2 × 70 = 540.
		Assert.Equal(Constant("NASA", "PlayerInitialFunds", 1) + 2 * (Constant("NASA", "InitialBudgetPerSeason", 1) - fixedCosts), player.Funds);
	}

	[Fact]
	public void ASeasonOfACampaignInGermanFindsEveryTextItAsksFor()
	{
		GameSession.NewSaveFolder();
		// Switches the language on the preferences screen before the game is created; the
		// assertion below shows that toggle 1 gives German strings.
		GameSession.Play(GameSession.ToMainMenu + "click PreferencesButton\nclick LanguageTab\nclick LanguageSelectionToggles1\nclick OKButton\n");
		string output = GameSession.Play(NewGame("NASACampaignButton") + FirstTurnPopups + EndSeason);
		Assert.Equal("Saison beenden", GameSession.World.GetCommonGameWorldOrUIString("END_SEASON"));
		Assert.DoesNotContain("[error]", output);
	}

	[Fact]
	public void ALongNewsItemExpandsIntoItsDetailAndSandboxHasNoMoonDecision()
	{
		GameSession.NewSaveFolder();
		// Clicks candidate entry 1 six times, then confirms the hire; the news detail is expected
		// to list six items.
		string hire = "click SETCenterButton\nwait 1\nclick HireButton\nwait 1\n" + string.Concat(Enumerable.Repeat("click EmployeeEntry 1\n", 6))
			+ "click HireButton\nwait 1\nclick YesButton\nwait 1\nclick OKButton\nwait 1\nclick LowerRightButton\nwait 1\n";
		string output = GameSession.Play(NewGame("NASASandboxButton") + FirstTurnPopups + hire
			+ "click WMEndSeasonButtonER\nwait 1\nclick YesButton\nwait 3\nclick ExpandButton\nwait 1\nshow\nclick DoneButton\nwait 1\nclick ProcessButton\nwait 1\nshow\n");
		string detail = Tail(output, "> click ExpandButton");
		// Keeps only the text between expanding the news item and closing it.
		detail = detail.Substring(0, detail.IndexOf("> click DoneButton"));
		Assert.Contains("have been hired", detail);
		// Splitting on " | - " yields one more piece than the separator count, so six separators
		// give seven pieces.
		Assert.Equal(6, detail.Split(" | - ").Length - 1);
		// With no ellipsis the detail shows the whole text rather than a truncated one.
		Assert.DoesNotContain("...", detail);
		string map = Tail(output, "> click ProcessButton");
		Assert.Contains("DateValueLabel \"Q2.1955\"", map);
		// A sandbox game goes straight to Q2 with no Moon decision, unlike the campaign, whose
		// first processed map shows "The Moon".
		Assert.DoesNotContain("The Moon", map);
	}

	[Fact]
	public void AComponentUnderResearchShowsItsResultsBeforeTheNews()
	{
		GameSession.NewSaveFolder();
		// Opens a program from HQ, confirms it, then, in mission component R&D, assigns engineer
		// entry 1 to a component.
		string research = "click HQButton\nwait 1\nclick CelestialBodiesButtons3\nwait 1\nclick 0000\nwait 1\nclick 000\nwait 1\nclick OpenProgramButton\nwait 1\n"
			+ "click YesButton\nwait 1\nclick OKButton\nwait 1\nclick RDMsnCmpsButton\nwait 1\nclick 0\nwait 1\nclick EmployeeEntry 1\nwait 1\nclick LowerRightButton\nwait 1\n";
		string output = GameSession.Play(NewGame("NASASandboxButton") + FirstTurnPopups + research
			+ "click WMEndSeasonButtonER\nwait 1\nclick YesButton\nwait 3\nshow\nclick ProceedButton\nwait 3\nshow\nclick ProcessButton\nwait 1\nshow\n");
		// The last Yes click confirms the end of the season, so the results screen is dumped after
		// it and before ProceedButton.
		string results = Tail(output, "> click YesButton");
		Assert.Contains("Mission components R&D results", results);
		Assert.Contains("MissionComponentNameLabel \"Pathfinder satellite\"", results);
		Assert.Contains("Interseason", Tail(output, "> click ProceedButton"));
		Assert.Contains("DateValueLabel \"Q2.1955\"", Tail(output, "> click ProcessButton"));
		MissionComponent satellite = GameSession.Player.Player.GetMissionComponent("NSAT");
		// A season of research is expected to raise the component's reliability above its initial
		// value.
		Assert.True(satellite.CurrReliability > satellite.InitialReliability);
	}

	[Fact]
	public void SixteenSeasonsLaterTheBudgetIsReviewedFromThePrestigeEarned()
	{
		GameSession.NewSaveFolder();
		// One EndSeason, then fifteen more each followed by an extra OK, makes sixteen seasons
		// ended. Counting one quarter per season from Q1.1955, that reaches Q1.1959.
		string output = GameSession.Play(NewGame("NASASandboxButton") + FirstTurnPopups
			+ EndSeason + SecondTurnPopups + string.Concat(Enumerable.Repeat(EndSeason + "click OKButton\nwait 1\n", 15)));
		string map = Tail(output, "> click ProcessButton");
		Assert.Contains("DateValueLabel \"Q1.1959\"", map);
		Assert.Contains("Budget information", map);
		// Reads MinBudget from the first BudgetReviewConstant node; with no prestige earned, the
		// review is expected to set the budget to that minimum.
		float reviewedBudget = float.Parse(Constants("NASA", "BudgetReview/BudgetReviewConstants/BudgetReviewConstant").Attributes["MinBudget"].Value);
		Assert.Equal(0, GameSession.Player.Player.PrestigePoints);
		Assert.Equal(reviewedBudget, GameSession.World.CurrentBudgetPerSeason);
		// Makes sure the review really changed the budget, so that the equality above does not
		// pass by chance.
		Assert.NotEqual(Constant("NASA", "InitialBudgetPerSeason", 1), reviewedBudget);
	}

	[Fact]
	public void AgencyInTheRedOrARaceWonOrLostEndsTheGameOnTheWorldMap()
	{
		GameSession.NewSaveFolder();
		// Ending a single season leaves exactly one autosave, which Single requires.
		GameSession.Play(NewGame("NASACampaignButton") + FirstTurnPopups + "click WMEndSeasonButtonER\nwait 1\nclick YesButton\nwait 3\n");
		string save = Directory.GetFiles(GameSession.SaveFolder, "AutoSave-*.xml").Single();
		string saved = File.ReadAllText(save);
		// Each case edits the saved XML text, then gives the message expected after loading and
		// the button that dismisses it. Every edit starts from the unedited text.
		var cases = new[] {
			(saved.Replace("<Funds>400</Funds>", "<Funds>-1</Funds>"), "Your agency is in the red.", "OKButton"),
			(saved.Replace("<GoalsAchievedIDs />", "<GoalsAchievedIDs><GoalAchievedID>MANNED_LUNAR_LANDING</GoalAchievedID></GoalsAchievedIDs>"), "TitleLabel \"Victory\"", "ProceedButton"),
			(saved.Replace("<GoalsAccomplished />", "<GoalsAccomplished><GoalAccomplished GoalID=\"MANNED_LUNAR_LANDING\" Year=\"1955\" Season=\"1\" /></GoalsAccomplished>"), "TitleLabel \"Defeat\"", "ProceedButton"),
		};
		foreach (var (edited, message, button) in cases)
		{
			// If the search text were not in the save, Replace would change nothing and the case
			// would test nothing.
			Assert.NotEqual(saved, edited);
			File.WriteAllText(save, edited);
			// Loads the edited save, dismisses the end-of-game message, and expects to be back on
			// the main menu.
			string output = GameSession.Play(GameSession.ToMainMenu + LoadAutoSave + "click " + button + "\nwait 2\nshow\n");
			Assert.Contains(message, Tail(output, "> click LoadButton"));
			Assert.Contains("MainMenuOverlay", Tail(output, "> click " + button));
		}
	}
}
