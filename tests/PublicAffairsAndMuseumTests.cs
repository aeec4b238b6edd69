/*
 * Drives the public affairs office (opened with WMGVNMTButtonER), the observatory and the museum
 * through scripted commands, then checks the dumps and the Player's state. Play gives each test a
 * fresh save folder, fails if "Exception" shows up in the output, and returns the dumps with the
 * text before the first "show" removed, so shows[0] is the first dump. Fly is a template filled
 * with string.Format: {0} is the program button and {1} optional extra crew commands. The
 * multiplayer test plays two accounts in turn, each with its own save folder, and the order of its
 * Play calls follows the order of turns in the challenge.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The public affairs office, the observatory and the museum.
[Collection("game")]
public class PublicAffairsAndMuseumTests
{
	/// <summary>
	/// These fragments click without waits, unlike those of the other test classes.
	/// </summary>
	const string FirstTurnPopups = "click ProceedButton\nclick ProceedButton\nclick OKButton\n";
	const string EndSeason = "click WMEndSeasonButtonER\nclick YesButton\nclick ProcessButton\n";
	// Schedules configuration 0 of program 00-00 (uncrewed) or 28-00 (crewed), assembles it, ends the season and launches it unwatched.
	const string Fly = "click OpenedProgramsButton\nclick CelestialBodiesButtons3\nclick {0}\nclick 000\nclick 000\nclick ScheduleUnscheduleMissionButton\nclick Option1Button\n"
		+ "click BestFitButton\nclick ConfirmAssignmentButton\n{1}click OKButton\nclick LowerRightButton\nclick LowerRightButton\nclick YesButton\n"
		+ "click LaunchMissionButton\nclick NoButton\nclick OKButton\nclick BackButton\nclick DoneButton\nclick ProcessButton\n";
	const string Pilot = "click PersonnelSlots0\nclick EmployeeEntry\nclick ConfirmAssignmentButton\n";
	// In the museum: a centre's records, its employees, the first one's details.
	const string MuseumCentre = "click {0}\nshow\nclick DetailsButton\nshow\nclick EmployeeEntryMuseumDetailsButtonER\nshow\n";

	static Player Player { get { return GameSession.Player.Player; } }

	static string NewGame(string modeButton)
	{
		return GameSession.ToMainMenu + "click SinglePlayerButton\nclick NewGameButton\nclick " + modeButton + "\nclick ProceedButton\nclick NormalButton\nclick StartButton\n";
	}

	static string[] Play(string commands)
	{
		GameSession.NewSaveFolder();
		string output = GameSession.Play(commands);
		Assert.DoesNotContain("Exception", output);
		// Dropping the text before the first dump makes shows[k] the (k + 1)th "show".
		return output.Split("> show\n").Skip(1).ToArray();
	}

	[Fact]
	public void AfterACrewedFlightTheMuseumListsTheCrewsRecordsAndThePAOTheSeasonsFundsAndPrestige()
	{
		// shows[0] is the public affairs office after the flight, and shows[1] to shows[3] are the
		// museum's astronaut centre screens.
		string[] shows = Play(NewGame("NASASandboxButton") + FirstTurnPopups + GameSession.ToSeasonFour + string.Format(Fly, "0003", Pilot)
			+ "click WMGVNMTButtonER\nshow\nclick InGameBackButtonER\nclick WMMuseumButtonER\n" + string.Format(MuseumCentre, "AstronautCenterButton"));
		Assert.Contains("DateValueLabel \"Q1.1956\"", shows[0]);
		// The funds label is compared with the Player's funds formatted to one decimal.
		Assert.Contains("CurrentFundsValueLabel \"$" + Player.Funds.ToString("0.0") + "\"", shows[0]);
		Assert.NotEqual(0, Player.PrestigePoints);
		Assert.Contains("CurrentPrestigeValueLabel \"" + Player.PrestigePoints + "\"", shows[0]);
		// No campaign objectives and no rival in a sandbox game.
		Assert.DoesNotContain("CampaignObjectivesButton", shows[0]);
		Assert.DoesNotContain("GoalsComparisonButton", shows[0]);
		// The astronauts' best values of the flight season, the pilot's among them, and his season by season record.
		Assert.Contains("\"A. Sawyer\"", shows[1]);
		// The optional digit covers numbered labels; each value carries the flight season 1955Q4.
		Assert.Matches("AmountAndDateLabel\\d? \"[\\d.]+/1955Q4\"", shows[1]);
		Assert.Contains("NameLabel \"A. Sawyer\"", shows[2]);
		Assert.Contains("NameLabel \"S. Parker\"", shows[2]);
		Assert.Contains("\"A. Sawyer\"", shows[3]);
		Assert.Contains("StatusValueLabel \"1955Q4: Assigned (Liberty 1)\"", shows[3]);
		Assert.Contains("StatusValueLabel \"1955Q2: basic training\"", shows[3]);
	}

	[Fact]
	public void AFirstSatelliteJoinsTheMuseumsGoalsAndItsControllersRecords()
	{
		// shows[0] is the museum goals before the flight, shows[1] the same screen after it, and
		// shows[2] to shows[4] the mission control centre's records, list and first details.
		string[] shows = Play(NewGame("NASASandboxButton") + FirstTurnPopups + GameSession.ToSeasonFour + "click WMMuseumButtonER\nclick PAOButton\nshow\nclick BackButton\nclick MuseumBackButtonER\n"
			+ string.Format(Fly, "0000", "") + "click WMMuseumButtonER\nclick PAOButton\nshow\nclick BackButton\n" + string.Format(MuseumCentre, "MissionControlCenterButton"));
		Assert.Contains("NoGoalsAchievedYetLabelGO \"No goals achieved yet.\"", shows[0]);
		Assert.Equal(new[] { "FIRST_SATELLITE" }, Player.GoalsAchievedIDs);
		Assert.Contains("NameValueLabel \"First Satellite\"", shows[1]);
		Assert.Contains("AchievedDateValueLabel \"1955.Q4\"", shows[1]);
		Assert.Contains("MissionConfigurationNameValueLabel \"Pathfinder-Pathfinder 1\"", shows[1]);
		Assert.DoesNotContain("NoGoalsAchievedYet", shows[1]);
		Assert.Contains("StatusValueLabel \"1955Q4: Assigned (Pathfinder 1)\"", shows[4]);
	}

	[Fact]
	public void AFallenAstronautIsListedAsDeceasedAndRememberedInTheMemorial()
	{
		// From this seed the crewed flight launched a season later ends in catastrophe (MissionFlightTests).
		string[] shows = Play(NewGame("NASASandboxButton") + FirstTurnPopups + GameSession.ToSeasonFour + "click LowerRightButton\nclick YesButton\nclick ProcessButton\n"
			+ string.Format(Fly, "0003", Pilot) + "click WMMuseumButtonER\nclick AstronautCenterButton\nclick DetailsButton\nshow\nclick FallenAstronautsButtonGO\nshow\n");
		Assert.Equal(1, Player.GetFallenAstronautsCount());
		// The eight spaces are the indentation of the dump, which puts the status on the line
		// right after the name.
		Assert.Contains("NameLabel \"A. Sawyer\"\n        StatusLabel \"Status: Deceased\"", shows[0]);
		Assert.Contains("FallenAstronautsButtonGO [button]", shows[0]);
		Assert.Contains("OverlayLabel \"Fallen Astronauts Memorial centre\"", shows[1]);
		Assert.Contains("AstronautNameLabel \"A. Sawyer\"", shows[1]);
		Assert.Contains("AstronautDateLabel \"1956.Q1\"", shows[1]);
		// The only one: neither previous nor next.
		Assert.Contains("PreviousEmployeeButton [disabled]", shows[1]);
		Assert.Contains("NextEmployeeButton [disabled]", shows[1]);
	}

	[Fact]
	public void TheGSACampaignPAOShowsItsObjectivesAndTheObservatoryDescribesEachBody()
	{
		// The GSA campaign adds an objective popup, so more OKs are needed before the map is
		// dumped.
		string[] shows = Play(NewGame("GSACampaignButton") + FirstTurnPopups + "click OKButton\nclick OKButton\nshow\nclick WMGVNMTButtonER\nshow\n"
			+ "click LongTermCampaignObjectivesButton\nshow\nclick OKButton\nclick InGameBackButtonER\nclick WMObservatoryGameButtonER\nshow\nclick MercuryButton\nshow\nclick MarsButton\nshow\n");
		Assert.Contains("ObservatoryButton [button]", shows[0]);
		Assert.Contains("LongTermCampaignObjectivesButton [button]", shows[1]);
		Assert.Contains("ShortTermCampaignObjectivesButton [button]", shows[1]);
		Assert.DoesNotContain("GoalsComparisonButton", shows[1]);
		Assert.Contains("MessageLabel \"Achieve the following goal(s): 'Crewed Lunar Landing'. Deadline: season 4 of 1973.\"", shows[2]);
		Assert.Contains("BuildingNameLabel \"Observatory\"", shows[3]);
		// Fourteen body buttons, none of them selected, when the observatory opens.
		Assert.Equal(14, Regex.Matches(shows[3], "Button \\[ \\]").Count);
		Assert.Contains("MercuryButton [x]", shows[4]);
		Assert.Contains("SelectedSolarSystemElementDescriptionLabel \"Mercury: ", shows[4]);
		// Picking Mars unchecks Mercury, so only one body is selected at a time.
		Assert.Contains("MercuryButton [ ]", shows[5]);
		Assert.Contains("SelectedSolarSystemElementDescriptionLabel \"Mars: ", shows[5]);
	}

	[Fact]
	public void InTheRaceThePAOComparesTheGoalsWithTheComputersAndTheMapHasNoObservatory()
	{
		// shows[0] is the first-turn map, shows[1] the public affairs office at Q3.1955, and
		// shows[2] the goals comparison.
		string[] shows = Play(NewGame("NASACampaignButton") + FirstTurnPopups + "show\n" + EndSeason + "click ProceedButton\nclick OKButton\nclick OKButton\n"
			+ EndSeason + "click OKButton\nclick WMGVNMTButtonER\nshow\nclick GoalsComparisonButton\nshow\n");
		Assert.DoesNotContain("ObservatoryButton", shows[0]);
		Assert.Contains("DateValueLabel \"Q3.1955\"", shows[1]);
		Assert.DoesNotContain("CampaignObjectivesButton", shows[1]);
		Assert.Contains("ColumnNamesLabels1 \"Player (NASA)\"", shows[2]);
		Assert.Contains("ColumnNamesLabels2 \"Computer (Soviet)\"", shows[2]);
		// The computer's first crewed flight of the second season; nothing achieved by the player.
		Assert.Contains("GoalsLabels0 \"First Crewed Flight\"\n        GoalsLabels1 \"Not achieved\"\n        GoalsLabels2 \"Achieved on 1955.Q2\"", shows[2]);
		// The player has not achieved any of the five goals listed.
		Assert.Equal(5, Regex.Matches(shows[2], "GoalsLabels1 \"Not achieved\"").Count);
	}

	[Fact]
	public void TheMuseumListsFormerEmployeesTooAndTheirDetailsWrapAround()
	{
		// Dismisses the first SET engineer, ends the season, then opens the SET centre in the
		// museum. The navigation button steps back from the first employee's details, and the
		// inactive toggle is clicked last.
		string[] shows = Play(NewGame("NASASandboxButton") + FirstTurnPopups + "click SETCenterButton\nclick DismissButton 1\nclick YesButton\nclick InGameBackButtonER\n"
			+ EndSeason + "click OKButton\nclick OKButton\nclick WMMuseumButtonER\n" + string.Format(MuseumCentre, "SETCenterButton")
			+ "click MuseumEmployeeDetailsNavigationButtonER\nshow\nclick BackButton\nclick EmployeesInactiveToggle\nshow\n");
		// The records of the season ended, the dismissed engineer's too.
		Assert.Equal(9, Regex.Matches(shows[0], "AmountAndDateLabels?\\d? \"[\\d.]+/1955Q1\"").Count);
		Assert.Contains("NameLabel \"C. Grant\"\n        StatusLabel \"Status: Dismissed\"", shows[1]);
		// Four remaining engineers plus the dismissed one.
		Assert.Equal(5, Regex.Matches(shows[1], "StatusLabel").Count);
		// Dismissed during the first season, he has no season record; previous from the first employee shows the last.
		Assert.Contains("\"C. Grant\" \"Status: Dismissed\"", shows[2]);
		Assert.DoesNotContain("StatusValueLabel", shows[2]);
		Assert.Contains("\"W. Vance\" \"Status: Available\"", shows[3]);
		Assert.Contains("StatusValueLabel \"1955Q1: Available\"", shows[3]);
		// After the toggle the dismissed engineer is hidden, and only the four available ones are
		// listed.
		Assert.DoesNotContain("C. Grant", shows[4]);
		Assert.Equal(4, Regex.Matches(shows[4], "StatusLabel \"Status: Available\"").Count);
	}

	[Fact]
	public void TheFundsAndPrestigeGraphsAppearAfterSixSeasons()
	{
		string season = EndSeason + "click OKButton\nshow\n";
		// The second season opens with two budget messages.
		string[] shows = Play(NewGame("NASASandboxButton") + FirstTurnPopups + "show\n" + EndSeason + "click OKButton\nclick OKButton\nshow\n" + string.Concat(Enumerable.Repeat(season, 5))
			+ "click WMGVNMTButtonER\nshow\nclick InGameBackButtonER\n" + season + "click WMGVNMTButtonER\nshow\n");
		Assert.Contains("DateValueLabel \"Q3.1956\"", shows[7]);
		Assert.Contains("FundsAndExpendituresMessageLabel \"Not enough data yet for historical statistics.\"", shows[7]);
		Assert.DoesNotContain("graph", shows[7]);
		// Funds at the start of each of the seven seasons, as the world map showed them; no prestige earned.
		string[] points = Regex.Match(shows[9], "GraphsGOs0/lineSeries0 graph ([^\n]+)").Groups[1].Value.Split(' ');
		// Point k should read (1955 + k/4):funds, for example k = 1 gives 1955.25, with the funds
		// shown on map k; the plotted y values are reformatted to one decimal before comparing.
		Assert.Equal(Enumerable.Range(0, 7).Select(k => (1955 + k / 4f) + ":" + Regex.Match(shows[k], "BudgetAndFixedCostsValueLabel \"([\\d.]+) ").Groups[1].Value),
			points.Select(point => point.Split(':')[0] + ":" + float.Parse(point.Split(':')[1]).ToString("0.0")));
		// The prestige series starts at zero, since nothing was earned.
		Assert.Contains("GraphsGOs1/lineSeries0 graph 1955:0 1955.25:0 ", shows[9]);
		Assert.DoesNotContain("MessageLabel \"Not enough", shows[9]);
	}

	[Fact]
	public void TheMuseumRecordsAreKeptInASavedGame()
	{
		// Saves to slot 0, ends the game, reloads it, and opens the SET centre records in the
		// museum.
		string[] shows = Play(NewGame("NASASandboxButton") + FirstTurnPopups + EndSeason + "click OKButton\nclick OKButton\n"
			+ "click MenuButton\nclick SaveGameButton\nclick 0\nclick SaveButton\nclick MenuButton\nclick EndGameButton\nclick YesButton\n"
			+ "click SinglePlayerButton\nclick LoadGameButton\nclick LoadButton\nclick WMMuseumButtonER\nclick SETCenterButton\nshow\n");
		Assert.Contains("DateValueLabel \"Q2.1955\"", shows[0]);
		// The nine records of Q1 are still there after the reload.
		Assert.Equal(9, Regex.Matches(shows[0], "/1955Q1\"").Count);
	}
}

// The goals comparison in a multiplayer game, through the server stand-in.
[Collection("game")]
public class PublicAffairsMultiplayerTests : IClassFixture<PBEMServerFixture>
{
	// The chat box, the two notifications, the budget popup; then End Season and the message to the opponent.
	const string FirstTurn = "click OKButton\nclick ProceedButton\nclick ProceedButton\nclick OKButton\nclick LowerRightButton\nclick YesButton\ntype MessageInput Hi\nclick OKButton\nclick OKButton\n";

	/// <summary>
	/// Pointing SaveFolder at a player's own folder keeps that player's local files between calls.
	/// </summary>
	static string Play(string folder, string commands)
	{
		GameSession.SaveFolder = folder;
		return GameSession.Play(GameSession.ToMainMenu + commands);
	}

	static string LogIn(string login)
	{
		return "click MultiplayerButtonER\ntype LoginValueLabel " + login + "\ntype PasswordValueLabel secret1\nclick ActionButton\n";
	}

	/// <summary>
	/// Registers the login from a fresh save folder and returns that folder, for the same player's
	/// later calls.
	/// </summary>
	static string Account(string login)
	{
		GameSession.NewSaveFolder();
		Play(GameSession.SaveFolder, "click MultiplayerButtonER\nclick NoButton\nclick RegisterButtonER\ntype LoginValueLabel " + login + "\ntype PasswordValueLabel secret1\n"
			+ "type ConfirmPasswordValueLabel secret1\ntype EMailValueLabel " + login + "@example.com\nclick ActionButton\n");
		return GameSession.SaveFolder;
	}

	[Fact]
	public void ThePAOComparesTheGoalsWithTheOpposingPlayers()
	{
		// Six hex digits of a new GUID keep the logins unique from one run to the next.
		string id = System.Guid.NewGuid().ToString("N").Substring(0, 6), erin = "erin" + id, fred = "fred" + id;
		string erinFolder = Account(erin), fredFolder = Account(fred);
		// The player erin creates a freeform NASA challenge; fred joins it and plays his first
		// turn, then erin plays hers.
		Play(erinFolder, LogIn(erin) + "click CreateChallengeButton\nclick FreeformButton\nclick NASAButton\nclick ActionButton\nclick OKButton\n");
		Play(fredFolder, LogIn(fred) + "click JoinChallengeButton\nclick ActionButton\nclick Option3Button\nclick OKButton\n" + FirstTurn);
		Play(erinFolder, LogIn(erin) + "click GamesInProgressButton\nclick ActionButton\n" + FirstTurn);
		// Fred's second turn: the news of the season, then the world map.
		string output = Play(fredFolder, LogIn(fred) + "click GamesInProgressButton\nclick ActionButton\nclick ProcessButton\nclick OKButton\nclick OKButton\nclick OKButton\n"
			+ "click WMGVNMTButtonER\nshow\nclick GoalsComparisonButton\nshow\n");
		Assert.DoesNotContain("Exception", output);
		// Without Skip, shows[0] is the text before the first dump, so the office is shows[1].
		string[] shows = output.Split("> show\n");
		Assert.Contains("GoalsComparisonButton [button]", shows[1]);
		Assert.Contains("ColumnNamesLabels1 \"" + fred + " (GSA)\"", shows[2]);
		Assert.Contains("ColumnNamesLabels2 \"" + erin + " (NASA)\"", shows[2]);
		Assert.Contains("GoalsLabels0 \"First Satellite\"\n        GoalsLabels1 \"Not achieved\"\n        GoalsLabels2 \"Not achieved\"", shows[2]);
	}
}
