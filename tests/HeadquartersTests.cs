/*
 * Exercises the headquarters through GameSession.Play: opening programs and rocket programs, their
 * refusals, engineers' research, and scheduling, unscheduling and scrubbing missions, plus the
 * seasonal cost and research multipliers. Each test joins the command fragments below into one
 * script, plays it, then cuts the printed output with Tail or by splitting on "> show" and reads
 * the final game state through Player. Some tests rewrite the autosave XML between plays and
 * reload it, so they start with NewSaveFolder; otherwise only this run's autosaves could not be
 * told apart from older ones.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Tests in one xUnit collection never run in parallel, which GameSession needs: its save folder,
/// redirected console and working directory are process-wide statics.
/// </summary>
[Collection("game")]
public class HeadquartersTests
{
	/// <summary>
	/// From the main menu to the world map of a new NASA sandbox game on the normal setting; the
	/// clicks after "wait 1" close the first notifications.
	/// </summary>
	const string NewGame = GameSession.ToMainMenu + "click SinglePlayerButton\nclick NewGameButton\nclick NASASandboxButton\nclick ProceedButton\nclick NormalButton\nclick StartButton\nwait 1\n"
		+ "click ProceedButton\nclick ProceedButton\nclick OKButton\n";
	// Program 00-00 "Pathfinder" from the HQ: opening cost 20 plus its satellite's creation cost 10.
	const string OpenPathfinder = "click CelestialBodiesButtons3\nclick 0000\nclick 000\nclick OpenProgramButton\nclick YesButton\nclick OKButton\n";
	/// <summary>
	/// Ends the season from the world map; the two final OK clicks close what the season's end
	/// shows, leaving the next season's world map.
	/// </summary>
	const string EndSeason = "click LowerRightButton\nclick YesButton\nclick ProcessButton\nclick OKButton\nclick OKButton\n";
	// Q1: build the VAB (and mission control); Q2: open the Sparrow rocket program from the HQ.
	const string ToSeasonTwo = NewGame + "click VABButton\nclick YesButton\nclick BuildOrUpgradeButton\nclick MissionControlButton\nclick BuildOrUpgradeButton\n" + EndSeason;
	/// <summary>
	/// Stops at the question that follows opening; each caller answers it (Yes or No) or, when
	/// opening is refused, just shows the screen.
	/// </summary>
	const string OpenSparrow = "click OpenRocketProgramButton\nclick OpenRocketProgramButtonGO\nclick YesButton\n";

	/// <summary>
	/// Looked up by object name on each read, so assertions made after Play see the state the last
	/// run left behind.
	/// </summary>
	static Player Player { get { return GameSession.Player.Player; } }

	/// <summary>
	/// Starts at the last echo of the command, so Tail(output, "click YesButton") is everything
	/// after the final Yes. A command that was never echoed makes LastIndexOf return -1 and
	/// Substring throw ArgumentOutOfRangeException.
	/// </summary>
	static string Tail(string output, string from) { return output.Substring(output.LastIndexOf("> " + from)); }

	/// <summary>
	/// Takes the first budget label on the screen, reading the number before the space: a label
	/// "456.3 | +20" yields 456.3.
	/// </summary>
	static float Funds(string screen) { return float.Parse(Regex.Match(screen, "BudgetAndFixedCostsValueLabel \"([0-9.-]+) ").Groups[1].Value); }

	// The world map's budget less the fixed costs, from the last screen shown.
	static float Balance(string screen) { return float.Parse(Regex.Match(screen, "BudgetAndFixedCostsValueLabel \"[0-9.-]+ \\| \\+([0-9.-]+)\"", RegexOptions.RightToLeft).Groups[1].Value); }

	/// <summary>Sets the funds of the last autosave (the only one kept) and the commands that load it and enter the HQ.</summary>
	static string Load(string funds)
	{
		// Ordinal name order; the last name is the one kept and edited. With no autosave, Last
		// throws InvalidOperationException.
		string[] saves = Directory.GetFiles(GameSession.SaveFolder, "AutoSave-*.xml").OrderBy(f => f).ToArray();
		// Leaving a single autosave means the load list shows only it, so the fixed selection
		// clicked below lands on it.
		foreach (string old in saves.Take(saves.Length - 1)) File.Delete(old);
		// Only an exact empty "<GoalsAchievedIDs />" is replaced; a save whose goals list is not
		// empty keeps its goals, while its funds are still overwritten.
		File.WriteAllText(saves.Last(), Regex.Replace(File.ReadAllText(saves.Last()), "<Funds>[^<]*</Funds>", "<Funds>" + funds + "</Funds>")
			.Replace("<GoalsAchievedIDs />", "<GoalsAchievedIDs><GoalAchievedID>FIRST_SATELLITE</GoalAchievedID></GoalsAchievedIDs>"));
		// Enters the HQ once loading finishes, so the caller's commands start on the HQ screen
		// with the edited funds.
		return GameSession.ToMainMenu + "click SinglePlayerButton\nclick LoadGameButton\nwait 1\nclick 0 2\nclick LoadButton\nwait 2\nclick HQButton\n";
	}

	/// <summary>
	/// Opening Pathfinder costs 20 plus 10 for its satellite, 30 in all; a new game's 400 less 30
	/// leaves the 370 checked below.
	/// </summary>
	[Fact]
	public void OpeningAProgramThroughTheHeadquartersTakesItsCostAndListsItsConfigurationsWithTheirDetails()
	{
		string output = GameSession.Play(NewGame + "click HQButton\nclick CelestialBodiesButtons3\nclick 0000\nclick 000\nclick OpenProgramButton\nshow\nclick YesButton\nclick OKButton\nshow\n"
			+ "click HQMsnCnfgInfoButtonERScriptRef\nclick Season1Button\nclick MissionStepsCheckboxes1\nclick FlightControllersRadioButton\nshow\nclick GoalsButton\nshow\n"
			+ "click HQGoalsListBackButtonER\nclick MissionControlLayoutButton\nshow\nclick DoneButton\nclick LeftPanelNextSelectedElementButton\nclick HQMsnCnfgInfoButtonERScriptRef\nshow\n");
		Assert.Contains("Do you want to open this program for $30.0?", output);
		Assert.Equal(370f, Player.Funds);
		Assert.True(Player.IsProgramOpened("00", "00"));
		Assert.True(Player.HasMissionComponent("NSAT"));
		// After the last OK: the opened program's configuration list, whose first entry cannot be
		// scheduled yet.
		string configurations = Tail(output, "click OKButton");
		Assert.Contains("MainMsnCnfgNameLabel \"Pathfinder 1\"", configurations);
		Assert.Contains("ScheduleUnscheduleMissionButton [disabled] \"Schedule mission\"", configurations);
		Assert.Contains("NameLabel \"Spacecraft systems\"", Tail(output, "click FlightControllersRadioButton"));
		// MC-SATELLITE's positions, each slot showing its own.
		string layout = Tail(output, "click MissionControlLayoutButton");
		Assert.Contains("PersonnelSlots0 [button] \"Booster\"", layout);
		Assert.Contains("PersonnelSlots1 [button] \"Spacecraft systems\"", layout);
		Assert.Contains("PersonnelSlots2 [button] \"Flight director\"", layout);
		Assert.Contains("GoalLabel \"First Satellite\"", Tail(output, "click GoalsButton"));
		// Moving to the next configuration and reopening its information shows Pathfinder 2 and
		// its Season2Button.
		string second = Tail(output, "click HQMsnCnfgInfoButtonERScriptRef");
		Assert.Contains("Mission configuration: Pathfinder 2", second);
		Assert.Contains("Season2Button [button]", second);
		// The run must not have printed any "[error]" line from the game's log.
		Assert.DoesNotContain("[error]", output);
	}

	[Fact]
	public void AProgramOrCategoryThatCannotBeOpenedShowsItsMissingRequirementsLeadingToTheirConfigurations()
	{
		string output = GameSession.Play(NewGame + "click HQButton\nclick CelestialBodiesButtons4\nclick 0000\nclick 000\nclick ProgramUnavailableButton\nshow\n"
			+ "click MsnCnfgIDTexture\nclick YesButton\nwait 1\nshow\nclick HQNavBarSolarSystemButtonERScriptRef\nclick CelestialBodiesButtons4\nclick 0001\nclick ProgramCategoryUnavailableButton\nshow\n");
		string program = Tail(output, "click ProgramUnavailableButton");
		Assert.Contains("This program cannot be opened yet", program);
		Assert.Contains("GoalLabel \"First Satellite\"", program);
		Assert.Contains("MsnCnfgNameLabel \"Pathfinder 1\"", program);
		Assert.Contains("MainPgmNameLabel \"Pathfinder\"", Tail(output, "click MsnCnfgIDTexture"));
		Assert.Contains("GoalLabel \"Lunar Probe\"", Tail(output, "click ProgramCategoryUnavailableButton"));
		Assert.False(Player.IsProgramOpened("02", "00"));
		// A refused opening takes nothing: the funds are still a new game's starting 400.
		Assert.Equal(400f, Player.Funds);
	}

	[Fact]
	public void EngineersOnARocketsResearchRaiseItsReliabilityAtTheSeasonsEndAndItsProgramAddsTheRocket()
	{
		// In Q2 Sparrow is opened and "click 0" lists engineers for its research; two are assigned
		// from that list. Pathfinder is then given the Sparrow rocket, and the season is ended so
		// the research is applied.
		string output = GameSession.Play(ToSeasonTwo + "click HQButton\n" + OpenSparrow + "click YesButton\nclick 0\nshow\nclick EmployeeEntry\nclick 1\nclick EmployeeEntry\nshow\n"
			+ "click BackButton\n" + OpenPathfinder + "click 000\nclick SelectRocketButtonGO\nshow\nclick LowerRightButton\nclick LowerRightButton\nclick YesButton\nshow\nclick ProceedButton\n");
		Assert.True(Player.HasMissionComponent("SPARROW"));
		Assert.Equal(new[] { "SPARROW" }, Player.GetDefaultRocketsForMsnCnfgAsStringList("00", "00", 0, GameSession.World.MissionsConfigurationsManagerRef));
		Assert.Contains("NameLabel \"Sparrow rocket\"", Tail(output, "click SelectRocketButtonGO"));
		// The available engineers come sorted by the rocket's skill (human rated rockets).
		string[] skills = Regex.Matches(Tail(output, "click 0\n"), "EmployeeEntry \\[button\\] (\"[^\"]*\" ){6}\"([0-9.]+)%").Select(m => m.Groups[2].Value).ToArray();
		Assert.Equal(5, skills.Length);
		// Sorting the strings by value must leave them in the printed order, so the list is
		// already in descending skill order.
		Assert.Equal(skills.OrderByDescending(float.Parse), skills);
		Assert.Contains("SETEmployeeNameLabel", Tail(output, "click 1\n"));
		string results = Tail(output, "click YesButton");
		Assert.Contains("MissionComponentNameLabel \"Sparrow rocket\"", results);
		float gain = float.Parse(Regex.Match(results, "ReliabilityImprovementLabel \"([0-9.]+)\"").Groups[1].Value);
		Assert.True(gain > 0);
		// Sparrow starts at 75% reliability, so after the season it must equal 75 plus the gain
		// the results screen printed, to one decimal place.
		Assert.Equal(75f + gain, Player.GetMissionComponent("SPARROW").CurrReliability, 1);
	}

	[Fact]
	public void ARocketProgramIsClosedAndOpenedFromAConfigurationsRocketListAndLeadsToItsManagementScreen()
	{
		string output = GameSession.Play(ToSeasonTwo + "click HQButton\n" + OpenPathfinder + "click 000\nclick YesButton\nclick OpenRocketProgramButtonGO\nclick YesButton\nclick NoButton\n"
			+ "click 000\nclick CloseProgramButton\nclick YesButton\nshow\nclick OpenRocketProgramButtonGO 2\nclick YesButton\nclick YesButton\nshow\n");
		string list = Tail(output, "click CloseProgramButton");
		// Once closed, the rocket list offers reopening Sparrow for $20.
		Assert.Contains("OpenRocketProgramButtonGO [button] \"Open rocket program for $20 and assign it to the rocket slot.\"", list);
		Assert.False(Player.GetMissionComponent("SPARROW").IsActive);
		string management = Tail(output, "click YesButton");
		Assert.Contains("HQMngeMsnCmpsListOverlay", management);
		Assert.Contains("NameLabel \"Eagle rocket (Human rated rockets)\"", management);
		Assert.True(Player.GetMissionComponent("EAGLE").IsActive);
	}

	/// <summary>
	/// The first play runs Q2 with one engineer on Sparrow's research and saves at the season's
	/// end; that autosave is then replayed twice with both multipliers at 0.5, two seasons and then
	/// one remaining.
	/// </summary>
	[Fact]
	public void AFixedCostsReductionAndAnRAndDSetbackScaleCostsAndResearchUntilTheirSeasonsRunOut()
	{
		// A fresh folder so the autosave picked below is this test's.
		GameSession.NewSaveFolder();
		const string EndSeasonAndShow = "click LowerRightButton\nclick YesButton\nclick ProceedButton\nclick ProcessButton\nshow\n";
		string output = GameSession.Play(ToSeasonTwo + "click HQButton\n" + OpenSparrow + "click YesButton\nclick 0\nclick EmployeeEntry\nclick BackButton\nclick LowerRightButton\n" + EndSeasonAndShow);
		float[] gains = new float[2];
		// Fixed costs are what the balance is short of the budget: a budget of 500 with a balance
		// of 460 means 40 of fixed costs.
		float budget = GameSession.World.CurrentBudgetPerSeason, fixedCosts = budget - Balance(output);
		// The autosave made as that season ended, replayed with the factors that the random events set.
		string save = Directory.GetFiles(GameSession.SaveFolder, "AutoSave-*.xml").OrderBy(f => f).Last(), saved = File.ReadAllText(save);
		foreach (int seasons in new[] { 2, 1 })
		{
			// Removes every autosave, the edited one too; the write below recreates only that
			// file, so loading has one choice.
			foreach (string autoSave in Directory.GetFiles(GameSession.SaveFolder, "AutoSave-*.xml")) File.Delete(autoSave);
			// Only the neutral form (factor 1, no seasons left) is replaced, so both multipliers
			// become 0.5 with the given count remaining.
			File.WriteAllText(save, Regex.Replace(saved, "(FixedCostsMultiplier|RDResultsMultiplier) MultiplierFactor=\"1\" OriginalNumberOfSeasons=\"0\" NumberOfSeasonsRemaining=\"-1\"",
				"$1 MultiplierFactor=\"0.5\" OriginalNumberOfSeasons=\"2\" NumberOfSeasonsRemaining=\"" + seasons + "\""));
			output = GameSession.Play(GameSession.ToMainMenu + "click SinglePlayerButton\nclick LoadGameButton\nwait 1\nclick 0 2\nclick LoadButton\nwait 2\nshow\n" + EndSeasonAndShow);
			// Element 0 is the world map just after loading, element 1 after the season has ended.
			float[] balances = output.Split("> show\n").Skip(1).Select(Balance).ToArray();
			// The season's end counts the factors down before its costs and research: one season left is used up.
			float factor = seasons == 2 ? 0.5f : 1f;
			// Right after loading the halved fixed costs apply: with 500 and 40, the balance is
			// 480.
			Assert.Equal(budget - fixedCosts / 2, balances[0]);
			// With two seasons left the end keeps the half (480); with one left it is spent first,
			// so the full 40 returns (460).
			Assert.Equal(budget - fixedCosts * factor, balances[1]);
			// Two remaining seasons fill gains[1] (halved research), one fills gains[0] (full
			// research).
			gains[seasons - 1] = Player.GetMissionComponent("SPARROW").CurrReliability - 75f;
		}
		Assert.True(gains[0] > 0);
		// The halved research must give half the full gain to four decimal places.
		Assert.Equal(gains[0] / 2, gains[1], 4);
	}

	[Fact]
	public void AMissionScheduledFromTheHeadquartersCanBeUnscheduledAndOnceAssembledScrubbedWithARefund()
	{
		// Three flight controllers are hired, Sparrow is opened (No to the question after it) and
		// Pathfinder gets the rocket. Two seasons pass, then in the HQ the mission is scheduled
		// for later (Option2), unscheduled, scheduled now (Option1), staffed by best fit,
		// assembled and scrubbed.
		string output = GameSession.Play(ToSeasonTwo + "click MissionControlButton\nclick OKButton\nclick EmployeeEntry\nclick EmployeeEntry\nclick EmployeeEntry\nclick HireButton\nclick YesButton\nclick OKButton\n"
			+ "click OpenedProgramsButton\n" + OpenSparrow + "click NoButton\nclick BackButton\n" + OpenPathfinder + "click 000\nclick SelectRocketButtonGO\nclick LowerRightButton\n" + EndSeason + EndSeason
			+ "click HQButton\nclick ManageProgramsButton\nclick 0000\nshow\nclick ScheduleUnscheduleMissionButton\nclick Option2Button\nshow\nclick ScheduleUnscheduleMissionButton\nclick YesButton\nshow\n"
			+ "click ScheduleUnscheduleMissionButton\nclick Option1Button\nclick BestFitButton\nclick ConfirmAssignmentButton\nclick OKButton\nshow\nclick ScheduleUnscheduleMissionButton\nclick YesButton\nshow\n");
		// The screens shown before scheduling, scheduled for later, unscheduled, assembled and scrubbed.
		string[] shows = output.Split("> show\n").Skip(1).ToArray();
		// Needed only as the out argument of HasAlreadyScheduledMission.
		int msnID;
		Assert.Contains("ScheduleUnscheduleMissionButton [button] \"Schedule mission\"", shows[0]);
		Assert.Contains("ScheduleUnscheduleMissionButton [button] \"Unschedule mission\"", shows[1]);
		Assert.Contains("ScheduleUnscheduleMissionButton [button] \"Schedule mission\"", shows[2]);
		Assert.Contains("ScheduleUnscheduleMissionButton [button] \"Scrub mission\"", shows[3]);
		Assert.Contains("ScheduleUnscheduleMissionButton [button] \"Schedule mission\"", shows[4]);
		float before = Funds(shows[0]);
		// Assembling takes the $9 assembly cost, the same amount the flight tests see deducted.
		Assert.Equal(before - 9f, Funds(shows[3]));
		// The scrub refunds all of it, back to the funds before scheduling.
		Assert.Equal(before, Funds(shows[4]));
		Assert.Equal(before, Player.Funds);
		Assert.False(Player.HasAlreadyScheduledMission("00", "00", 0, out msnID));
	}

	[Fact]
	public void OpeningIsRefusedWithTheCodesMessageWithoutTheVehicleAssemblyBuildingFundsOrHeadquartersCapacity()
	{
		// A fresh folder, because Load edits the last autosave this run makes when its two seasons
		// end.
		GameSession.NewSaveFolder();
		// Without the VAB, Sparrow cannot be opened; the VAB is then built and two seasons end to
		// leave an autosave.
		string output = GameSession.Play(NewGame + "click HQButton\nclick OpenRocketProgramButton\nclick RocketProgramCannotBeOpenedButtonGO\nshow\nclick YesButton\n"
			+ "click VABButton\nclick YesButton\nclick BuildOrUpgradeButton\n" + EndSeason + EndSeason);
		Assert.Contains("The vehicle assembly building must be constructed first.", output);
		// With funds set to 10, the 30 Pathfinder opening is refused, and so is Sparrow.
		output = GameSession.Play(Load("10") + "click CelestialBodiesButtons3\nclick 0000\nclick 000\nclick OpenProgramButton\nshow\nclick OKButton\n"
			+ "click HQNavBarSolarSystemButtonERScriptRef\n" + OpenSparrow + "show\n");
		Assert.Contains("Not enough funds to open this program. Its opening cost is $30.0.", output);
		Assert.Contains("Not enough funds to open this rocket program.", Tail(output, "click OpenRocketProgramButtonGO"));
		Assert.Equal(10f, Player.Funds);
		Assert.False(Player.HasMissionComponent("SPARROW"));
		// With 400, Pathfinder and program 28-00 open. The First Satellite goal written by Load
		// meets the requirement the unavailable program screen lists, so the refusal of the third
		// opening comes from the HQ's capacity.
		output = GameSession.Play(Load("400") + OpenPathfinder + "click HQNavBarSolarSystemButtonERScriptRef\nclick CelestialBodiesButtons3\nclick 0003\nclick 000\nclick OpenProgramButton\nclick YesButton\nclick OKButton\n"
			+ "click HQNavBarSolarSystemButtonERScriptRef\nclick CelestialBodiesButtons4\nclick 0000\nclick 000\nclick OpenProgramButton\nshow\n");
		Assert.Contains("The headquarters cannot run more programs.", Tail(output, "click OpenProgramButton"));
		Assert.True(Player.IsProgramOpened("28", "00"));
		Assert.False(Player.IsProgramOpened("02", "00"));
	}
}
