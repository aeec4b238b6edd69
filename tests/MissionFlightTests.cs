/*
 * Takes new NASA sandbox games to Q4 1955 and flies missions from there: the uncrewed Pathfinder
 * configurations of program 00-00 and the crewed configuration of program 28-00. Missions are
 * scheduled in the HQ, staffed by best fit or by hand, assembled, then launched either watched
 * (Yes at the launch question, then Start) or skipped to the outcome (No). Printed screens are
 * checked against the mission records, prestige and goals. The outcomes expected (success, a
 * launch saved by the saving throw, a catastrophe) are fixed, so every test relies on the same
 * command script producing the same rolls; each starts from a new save folder.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

[Collection("game")]
public class MissionFlightTests
{
	// A new NASA sandbox game taken to Q4 1955 (GameSession.ToSeasonFour).
	const string ToSeasonFour = GameSession.ToMainMenu
		+ "click SinglePlayerButton\nclick NewGameButton\nclick NASASandboxButton\nclick ProceedButton\nclick NormalButton\nclick StartButton\n"
		+ "click ProceedButton\nclick ProceedButton\nclick OKButton\n" + GameSession.ToSeasonFour;
	/// <summary>
	/// Ends a season with nothing scheduled; used to launch a season later.
	/// </summary>
	const string EndEmptySeason = "click LowerRightButton\nclick YesButton\nclick ProcessButton\n";
	// From the world map: the configuration's page in the HQ, then "schedule, assemble now".
	const string ScheduleUncrewed = "click OpenedProgramsButton\nclick CelestialBodiesButtons3\nclick 0000\nclick 000\nclick 000\nclick ScheduleUnscheduleMissionButton\nclick Option1Button\n";
	const string ScheduleCrewed = "click OpenedProgramsButton\nclick CelestialBodiesButtons3\nclick 0003\nclick 000\nclick 000\nclick ScheduleUnscheduleMissionButton\nclick Option1Button\n";
	/// <summary>
	/// The "show" prints the assembly confirmation the tests look for. The two LowerRightButton
	/// clicks and Yes then end the season, which leads to the launch.
	/// </summary>
	const string ConfirmAndEndSeason = "click ConfirmAssignmentButton\nshow\nclick OKButton\nclick LowerRightButton\nclick LowerRightButton\nclick YesButton\n";
	/// <summary>
	/// Flies Pathfinder 1 without watching it: No at the launch, then the results are closed and
	/// the season processed.
	/// </summary>
	const string FlyUncrewedSkipped = ScheduleUncrewed + "click BestFitButton\n" + ConfirmAndEndSeason
		+ "click LaunchMissionButton\nclick NoButton\nclick OKButton\nclick BackButton\nclick DoneButton\nclick ProcessButton\n";

	static Player Player { get { return GameSession.Player.Player; } }

	/// <summary>
	/// Takes the last entry in the order GetMissionRecords fills; a player with no records makes
	/// the index -1 and throws ArgumentOutOfRangeException.
	/// </summary>
	static MissionRecord LastRecord()
	{
		List<MissionRecord> records = new List<MissionRecord>();
		Player.GetMissionRecords(records);
		return records[records.Count - 1];
	}

	/// <summary>
	/// Unlike HeadquartersTests.Tail, no "&gt; " is added, so callers pass "&gt; show" themselves.
	/// </summary>
	static string Tail(string output, string from) { return output.Substring(output.LastIndexOf(from)); }

	[Fact]
	public void AMissionScheduledAssembledAndLaunchedFromANewGameReachesTheResultsTheSimulationComputed()
	{
		GameSession.NewSaveFolder();
		// Slot 0 is filled by hand and the rest by best fit. "RemoveButton 2" then empties slot 2,
		// ClearAll empties every slot, and best fit fills them again before confirming.
		string output = GameSession.Play(ToSeasonFour + ScheduleUncrewed + "click PersonnelSlots0\nclick EmployeeEntry\nclick BestFitButton\nshow\n"
			+ "click RemoveButton 2\nshow\nclick ClearAllButton\nshow\nclick BestFitButton\n" + ConfirmAndEndSeason + "show\nclick LaunchMissionButton\nclick NoButton\nshow\nclick OKButton\nshow\nclick BackButton\nshow\n");
		// Slots filled by hand and by best fit, one removed, then all cleared; confirming takes the mission's cost.
		Assert.Contains("PositionNameLabel \"Flight director\"", output);
		Assert.Contains("PersonnelSlots1 [button] \"Spacecraft systems\" \"?\"", output);
		Assert.Contains("PersonnelSlots2 [button] \"Flight director\" \"?\"", output);
		// Slot 2 is the flight director of MC-SATELLITE's layout (booster, spacecraft systems,
		// flight director), which uses skill index 5.
		Assert.Contains("Assigning employee to slot 2 which is a MISSIONCONTROL and uses skill index 5.", output);
		Assert.Contains("Mission has been assembled | $9.0 Deducted from your funds", output);
		Assert.Contains("MainSchedMsnNameLabel \"Pathfinder 1\"", output);
		// The outcome shown is the simulation's record; from this seed the first satellite flies.
		MissionRecord record = LastRecord();
		// Group 1 is the outcome text, group 2 says granted or deducted, group 3 the unsigned
		// points and group 4 the goals count.
		Match outcome = Regex.Match(output, "Mission outcome: ([^.]+)\\. \\| Prestige points \\((Granted|Deducted)\\): (\\d+)\\. \\| Number of goals achieved: (\\d+)\\.");
		Assert.Equal(MissionOutcome.MissionOutcomeToString(record.MissionOutcome), outcome.Groups[1].Value);
		// The label prints the points without a sign, so the record's value is compared by its
		// magnitude.
		Assert.Equal(System.Math.Abs(record.PrestigePoints).ToString(), outcome.Groups[3].Value);
		Assert.Equal(Player.GoalsAchievedIDs.Count.ToString(), outcome.Groups[4].Value);
		Assert.Equal(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_SUCCESSFUL, record.MissionOutcome);
		// A new game starts with no prestige, so the 50 all come from this successful first
		// flight.
		Assert.Equal(50, Player.PrestigePoints);
		Assert.Equal(new[] { "FIRST_SATELLITE" }, Player.GoalsAchievedIDs);
		Assert.Contains("GoalLabel \"First Satellite\"", output);
		// Results: the steps and the components' reliability before and after.
		string results = Tail(output, "> show");
		Assert.Contains("InformationLabel \"Mission step: Launch\"", results);
		Assert.Contains("MissionStepOutcomeValueLabel \"Successful.\"", results);
		Assert.Contains("Sparrow rocket (75.0%->", results);
	}

	[Fact]
	public void ACrewedMissionNeedsItsCrewAndIsWatchedWithPlayAndPauseToItsResults()
	{
		GameSession.NewSaveFolder();
		// Best fit alone leaves the pilot's seat empty, so the first confirm is refused; the pilot
		// is then picked by hand and the second confirm assembles. The launch is watched: started,
		// paused, left 30 seconds, unpaused and run 60 seconds before the results.
		string output = GameSession.Play(ToSeasonFour + ScheduleCrewed + "click BestFitButton\nclick ConfirmAssignmentButton\nshow\nclick ConfirmAssignmentButton\n"
			+ "click PersonnelSlots0\nclick EmployeeEntry\n" + ConfirmAndEndSeason + "click LaunchMissionButton\nclick YesButton\nshow\n"
			+ "click StartButton\nclick PauseButton\nshow\nwait 30\nshow\nclick PauseButton\nwait 60\nclick BackButton\nclick MissionStepsCheckboxes1\n"
			+ "click FlightCrewRadioButton\nshow\nclick FlightControllersRadioButton\nshow\n");
		// Best fit seats MC-X-15's flight director (slot 3) first, before the booster.
		Assert.Matches("> click BestFitButton\n[^\n]*\n\\[log\\] Assigning employee to slot 3 which is a MISSIONCONTROL and uses skill index 5\\.", output);
		// With no astronaut in the pilot's seat the assembly cannot be confirmed.
		Assert.Contains("PersonnelSlots0 [button] \"Pilot\" \"?\"", output);
		Assert.Contains("ConfirmAssignmentButton is disabled", output);
		Assert.Contains("Mission has been assembled | $11.0 Deducted from your funds", output);
		Assert.Contains("PreparingMissionLabel \"Mission ready for launch\"", output);
		// Paused, the launch step stays where it was for thirty seconds.
		string[] shows = output.Split("> show");
		string paused = Regex.Match(shows[shows.Length - 4], "MissionStepNameLabelScriptRef \"[^\"]*\"").Value;
		Assert.Contains("Mission step name: Launch", paused);
		// The step label is unchanged after 30 seconds, so the pause held the launch step.
		Assert.Contains(paused, shows[shows.Length - 3]);
		Assert.Contains("Pausing.", output);
		Assert.Contains("Unpausing.", output);
		// Results: the crew's and the controllers' experience on the ballistic flight.
		MissionRecord record = LastRecord();
		Assert.Equal("28", record.PgmCtgID);
		// This is the only mission of a fresh game, so the player's prestige is exactly this
		// record's.
		Assert.Equal(record.PrestigePoints, Player.PrestigePoints);
		Assert.Contains("InformationLabel \"Mission step: Ballistic flight\"", shows[shows.Length - 2]);
		Assert.Contains("NameLabel \"A. Sawyer | (Pilot)\"", shows[shows.Length - 2]);
		Assert.Matches("UpgradeDowngradeFactorCenteredLabel \"(Upgrade|Downgrade):\"", shows[shows.Length - 2]);
		Assert.Contains("(Trajectory)\"", shows[shows.Length - 1]);
	}

	[Fact]
	public void AWatchedLaunchShowsItsProblemAndTheSavingThrow()
	{
		GameSession.NewSaveFolder();
		// From this seed the satellite's launch fails its first roll and the saving throw rescues it.
		string output = GameSession.Play(ToSeasonFour + ScheduleUncrewed + "click BestFitButton\n" + ConfirmAndEndSeason
			+ "click LaunchMissionButton\nclick YesButton\nclick StartButton\nshow\nshow\nshow\nshow\nshow\nshow\nshow\nshow\nwait 30\nshow\n");
		Assert.Matches("TitleLabel \"Problem encountered\"\\s+MessageLabel \"Problem working on it \\|  \\| Mission components average reliability: [\\d.]+% \\| Chances of success: [\\d.]+%\"", output);
		Assert.Contains("-> FAILED!", output);
		Assert.Matches("SavingThrowLabel \"Saving throw. Random number: [\\d.]+ - Adjusted rel: [\\d.]+ \\| Chance to fail: [\\d.]+ - Comparison for failure: ", output);
		Assert.Contains("MissionOutcomeLabel \"Successful Mission\"", output);
		// The results screen prints the record's signed prestige as it is.
		Assert.Contains("PrestigePointsEarnedDeductedValueLabel \"" + LastRecord().PrestigePoints + "\"", output);
		Assert.Contains("GoalLabel \"First Satellite\"", Tail(output, "> show"));
	}

	[Fact]
	public void ACatastropheSkippedToItsOutcomeLeavesAFallenAstronaut()
	{
		GameSession.NewSaveFolder();
		// From this seed the crewed flight launched a season later ends in catastrophe on the ballistic flight.
		string output = GameSession.Play(ToSeasonFour + EndEmptySeason + ScheduleCrewed + "click BestFitButton\nclick ConfirmAssignmentButton\n"
			+ "click PersonnelSlots0\nclick EmployeeEntry\n" + ConfirmAndEndSeason + "click LaunchMissionButton\nclick NoButton\nshow\nclick OKButton\n"
			+ "click MissionStepsCheckboxes1\nclick FlightCrewRadioButton\nshow\nclick DoneButton\nshow\n");
		Assert.Contains("Mission outcome: Catastrophic Mission. | Prestige points (Deducted): 25. | Number of goals achieved: 0. | Number of deceased astronauts: 1.", output);
		// The record keeps it as a failure.
		Assert.Equal(MissionOutcome.MissionOutcomeT.MISSION_OUTCOME_FAILURE, LastRecord().MissionOutcome);
		Assert.Equal(1, Player.GetFallenAstronautsCount());
		// The 25 points deducted by the catastrophe leave a fresh game's zero prestige at -25.
		Assert.Equal(-25, Player.PrestigePoints);
		Assert.Contains("MissionStepOutcomeValueLabel \"Catastrophic.\"", output);
		Assert.Contains("DeceasedLabel \"Deceased\"", output);
		Assert.Contains("In memory of the crew members who gave their lives. | - A. Sawyer", Tail(output, "> show"));
	}

	[Fact]
	public void AMissionOfTwoSeasonsIsResumedTheFollowingSeason()
	{
		GameSession.NewSaveFolder();
		// Configuration 1 needs the goal configuration 0 achieves, and its own rocket.
		string output = GameSession.Play(ToSeasonFour + FlyUncrewedSkipped + "click OpenedProgramsButton\nclick CelestialBodiesButtons3\nclick 0000\nclick 000\nclick 001\n"
			+ "click 000\nclick SelectRocketButtonGO\nclick ScheduleUnscheduleMissionButton\nclick Option1Button\nclick BestFitButton\n" + ConfirmAndEndSeason
			+ "click LaunchMissionButton\nclick NoButton\nclick OKButton\nshow\nclick DoneButton\nclick ProcessButton\nclick LowerRightButton\nclick YesButton\nshow\n"
			+ "click AssignFlightControllersButton\nshow\nclick BackButton\nclick ResumeMissionButtonGO\nclick YesButton\nshow\nclick StartButton\nwait 30\nshow\n");
		// Seven shows give eight parts. Counting from the end, the parts are first-season results,
		// season 2/2 screen, controllers' assignment, ready to resume and final results.
		string[] shows = output.Split("> show");
		// The first season's results show the steps flown, not the next season's.
		Assert.Contains("MissionStepsTitleLabel \"Mission configuration: Pathfinder 2\"", shows[shows.Length - 5]);
		Assert.Contains("MissionStepOutcomeValueLabel \"Successful.\"", shows[shows.Length - 5]);
		Assert.Contains("TitleLabel \"Mission in progress current season: 2/2\"", shows[shows.Length - 4]);
		Assert.DoesNotContain("LaunchMissionButton", shows[shows.Length - 4]);
		Assert.Contains("PositionNameLabel \"Flight director\"", shows[shows.Length - 3]);
		Assert.Contains("PreparingMissionLabel \"Mission ready to resume\"", shows[shows.Length - 2]);
		Assert.Contains("GoalLabel \"Extended Satellite Mission\"", shows[shows.Length - 1]);
		// Completing the second season clears the mission from those in progress.
		Assert.Empty(Player.MissionsInProgress);
		Assert.Contains("EXTENDED_SATELLITE_MISSION", Player.GoalsAchievedIDs);
	}

	[Fact]
	public void AFlightDirectorAssignedAloneKeepsTheSlotThroughASaveAndLoad()
	{
		GameSession.NewSaveFolder();
		// Only slot 2 (the flight director) is filled before leaving. The game is saved to slot 0
		// and loaded from it, then the assembly screen is reopened in the VAB.
		string output = GameSession.Play(ToSeasonFour + ScheduleUncrewed + "click PersonnelSlots2\nclick EmployeeEntry\nclick BackButton\nclick BackButton\nclick LowerRightButton\n"
			+ "click MenuButton\nclick SaveGameButton\nclick 0\nclick SaveButton\nclick MenuButton\nclick LoadGameButton\nclick 0\nclick LoadButton\nwait 2\nclick OKButton\n"
			+ "click VABButton\nclick AssembleMissionButtonGO\nshow\n");
		Assert.Contains("PersonnelSlots0 [button] \"Booster\" \"?\"", Tail(output, "> show"));
		// The slot stays filled after the load: its RemoveButton appears, and the position label
		// is printed under it instead of the "?" that an empty slot shows on its button.
		Assert.Matches("PersonnelSlots2 \\[button\\]\n\\s+RemoveButton \\[button\\]\n\\s+PositionNameLabel \"Flight director\"", Tail(output, "> show"));
	}

	[Fact]
	public void CancellingAndScrubbingGiveBackTheCostAndTheControllers()
	{
		GameSession.NewSaveFolder();
		// The first schedule is cancelled, then the mission is rescheduled for later (Option2) and
		// assembled in the VAB. It is scrubbed there, then scheduled again, assembled and scrubbed
		// at the launch.
		string output = GameSession.Play(ToSeasonFour + ScheduleUncrewed + "click CancelMissionButton\nclick YesButton\n"
			+ "click ScheduleUnscheduleMissionButton\nclick Option2Button\nclick LowerRightButton\nclick VABButton\nshow\n"
			+ "click AssembleMissionButtonGO\nclick BestFitButton\nclick ConfirmAssignmentButton\nclick OKButton\nshow\nclick ScrubMissionButtonGO\nclick YesButton\nshow\n"
			+ "click LowerRightButton\n" + ScheduleUncrewed + "click BestFitButton\n" + ConfirmAndEndSeason + "show\nclick ScrubMissionButton\nclick YesButton\nshow\nclick OKButton\nshow\n");
		string[] shows = output.Split("> show");
		// Scheduled for later, no flight controllers are yet taken.
		Assert.Contains("FlightControllersValueLabel \"0 / 3\"", shows[1]);
		Assert.Contains("BudgetAndFixedCostsValueLabel \"456.3", shows[2]);
		Assert.Contains("FlightControllersValueLabel \"3 / 3\"", shows[2]);
		// Scrubbed in the VAB: the cost comes back and the controllers are free again.
		Assert.Contains("BudgetAndFixedCostsValueLabel \"465.3", shows[3]);
		Assert.Contains("FlightControllersStatsValueLabel \"5/5/6\"", shows[3]);
		Assert.DoesNotContain("MissionNameLabel", shows[3]);
		// Scrubbed at the launch: refunded too, and nothing is left to launch.
		Assert.Contains("BudgetAndFixedCostsValueLabel \"456.3", shows[5]);
		Assert.Contains("BudgetAndFixedCostsValueLabel \"465.3", shows[6]);
		// After the launch-time scrub and its OK, the season moves on to the interseason screen.
		Assert.Contains("ETInterseasonOverlay", shows[7]);
		Assert.Equal(0, Player.GetNumScheduledMissions());
	}
}
