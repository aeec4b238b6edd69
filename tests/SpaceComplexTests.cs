/*
 * Drives the game through scripted command strings with GameSession.Play, then checks both the
 * printed screen text and the player's state for space-center construction. The play output is a
 * log where each command is echoed after "> ", so Tail and Between cut out the text that one
 * command produced. The first test builds and upgrades buildings and checks funds, capacities and
 * upkeep against values read from SpaceComplexDataManager. The second rewrites an autosave's funds
 * before reloading it to exercise refusals and leaving construction mode. Each test calls
 * GameSession.NewSaveFolder before playing.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using Building = SpaceComplexDataManager.SpaceCenterBuildingsType;

/// <summary>
/// xUnit runs tests of one collection one after another, so these tests never drive the shared
/// GameSession at the same time as StartTests.
/// </summary>
[Collection("game")]
public class SpaceComplexTests
{
	/// <summary>
	/// Script from the main menu into a new sandbox game; every test here prefixes it, or a load,
	/// to reach the first turn.
	/// </summary>
	const string NewGame = GameSession.ToMainMenu + "click SinglePlayerButton\nclick NewGameButton\nclick NASASandboxButton\nclick ProceedButton\nclick NormalButton\nclick StartButton\nwait 1\n";
	// Agency established, advisor introduction, budget information.
	const string FirstTurnPopups = "click ProceedButton\nwait 1\nclick ProceedButton\nwait 1\nclick OKButton\nwait 1\n";

	/// <summary>
	/// Uses LastIndexOf, so it returns the output of the last echo of `from` through the end; if
	/// `from` never appears, Substring(-1) throws.
	/// </summary>
	static string Tail(string output, string from) { return output.Substring(output.LastIndexOf("> " + from)); }

	/// <summary>The output from the first command `from` (after `after`) to the next command `to`.</summary>
	static string Between(string output, string from, string to, string after = "> ")
	{
		// The search begins at the first `after`, so for example after = "> click CancelButton"
		// finds the first show that follows the cancel click.
		int start = output.IndexOf("> " + from, output.IndexOf(after));
		// Searching from start + 1 keeps `to` from matching the `from` echo itself.
		return output.Substring(start, output.IndexOf("> " + to, start + 1) - start);
	}

	// The world map's "funds | budget less fixed costs" label.
	static float Label(string screen, int group) { return float.Parse(Regex.Match(screen, "BudgetAndFixedCostsValueLabel \"([0-9.-]+) \\| \\+([0-9.]+)\"").Groups[group].Value); }

	[Fact]
	public void ABuildingUpgradedThroughTheConstructionMenuTakesItsCostStaysUnderConstructionThenRaisesWhatItsLevelAllows()
	{
		GameSession.NewSaveFolder();
		// Builds Mission Control, upgrades the headquarters and builds the Vehicle Assembly
		// Building, leaves construction mode, ends the turn, dismisses the popups and reopens
		// Mission Control.
		string output = GameSession.Play(NewGame + FirstTurnPopups + "show\n"
			+ "click MissionControlButton\nshow\nclick YesButton\nshow\nclick BuildOrUpgradeButton\n"
			+ "click HQButton\nshow\nclick BuildOrUpgradeButton\nclick VABButton\nclick BuildOrUpgradeButton\n"
			+ "click ConstructionModeCheckbox\nshow\nclick MissionControlButton\nshow\nclick OKButton\n"
			+ "click LowerRightButton\nwait 1\nclick YesButton\nwait 3\nshow\nclick ProcessButton\nwait 1\nclick OKButton\nwait 1\nclick OKButton\nwait 1\nshow\n"
			+ "click MissionControlButton\nwait 1\nshow\n");
		SpaceComplexDataManager data = GameSession.World.SpaceComplexDataManagerRef;
		Player player = GameSession.Player.Player;
		int seasons = data.GetNumSeasonsForConstructionAndUpgrading(Building.Headquarters, 1);

		// The first show is the world map before any spending, giving the baseline funds and
		// budget.
		string start = Between(output, "show", "click MissionControlButton");
		Assert.Contains("has not been built yet. Switch to construction mode?", Between(output, "click MissionControlButton", "click YesButton"));
		string mcMenu = Between(output, "click YesButton", "click HQButton");
		// Level 0 is the cost of a building not yet built.
		Assert.Contains("Build for $" + data.GetConstructionAndUpgradeCosts(Building.MissionControl, 0) + ".0", mcMenu);
		Assert.Contains("up to " + data.GetMaxCapacityForSpaceComplexBuilding(Building.MissionControl, 1) + " flight controllers", mcMenu);
		string hqMenu = Between(output, "click HQButton", "click VABButton");
		int hqCost = data.GetConstructionAndUpgradeCosts(Building.Headquarters, 1);
		Assert.Contains("Upgrade for $" + hqCost + ".0 - " + seasons + " season(s)", hqMenu);
		Assert.Contains("supports 2 concurrent programs; upgrading it to level 2 allows 4 concurrent programs.", hqMenu);
		Assert.Contains("FutureMaintenanceValueLabel \"$" + data.GetMaintenanceCosts(Building.Headquarters, 2) + "\"", hqMenu);

		// Paid at once; the upgrading headquarters still works at level 1, the new building waits for its seasons.
		string building = Between(output, "click ConstructionModeCheckbox", "click LowerRightButton");
		Assert.Contains("ConstructionModeCheckbox [ ]", building);
		// All three costs are taken at once: the expected funds are the starting funds less both
		// new buildings and the headquarters upgrade.
		float funds = Label(start, 1) - data.GetConstructionAndUpgradeCosts(Building.MissionControl, 0) - hqCost - data.GetConstructionAndUpgradeCosts(Building.VehicleAssemblyBuilding, 0);
		Assert.Equal(funds, Label(building, 1));
		Assert.Contains("OpenedProgramsStatsValueLabel \"0/2\"", building);
		Assert.Contains("under construction for " + seasons + " season(s).", building);
		Assert.Contains("TextLabel \"Upgrade process ended: | Headquarters\"", Between(output, "click LowerRightButton", "click ProcessButton"));

		// After its seasons: in use at the new level, its upkeep among the season's costs.
		string map = Between(output, "click ProcessButton", "click MissionControlButton", "> click ProcessButton");
		Assert.Contains("DateValueLabel \"Q2.1955\"", map);
		Assert.Contains("OpenedProgramsStatsValueLabel \"0/" + data.GetMaxCapacityForSpaceComplexBuilding(Building.Headquarters, 2) + "\"", map);
		Assert.Contains("FlightControllersStatsValueLabel \"0/0/6\"", map);
		Assert.Contains("OpenedRocketProgramsStatsValueLabel \"0/2\"", map);
		// Two new buildings add their level 1 upkeep, and the headquarters adds only the
		// difference between levels 2 and 1.
		float upkeep = data.GetMaintenanceCosts(Building.MissionControl, 1) + data.GetMaintenanceCosts(Building.VehicleAssemblyBuilding, 1)
			+ data.GetMaintenanceCosts(Building.Headquarters, 2) - data.GetMaintenanceCosts(Building.Headquarters, 1);
		Assert.Equal(Label(start, 2) - upkeep, Label(map, 2));
		// Funds after the turn are the funds left after spending plus the new season's budget.
		Assert.Equal(funds + Label(map, 2), player.Funds);
		Assert.Contains("InGameBaseScreen", Tail(output, "click MissionControlButton"));

		SpaceCenterBuildingState hq = player.GetSpaceCenterBuildingState(Building.Headquarters);
		Assert.Equal(SpaceCenterBuildingState.SpaceCenterBuildingStateT.NormalState, hq.SpaceCenterBuildingsState);
		Assert.Equal(2, hq.CurrentStateIndexNumber);
		// Four matches the capacity the headquarters menu promised for level 2.
		Assert.Equal(4, player.GetOpenedProgramsMaxCapacity(data));
		Assert.True(player.CanOpenRocketProgramFromType(MissionComponent.RocketTypeT.Light, data));
		Assert.False(player.CanOpenRocketProgramFromType(MissionComponent.RocketTypeT.Medium, data));
	}

	[Fact]
	public void ShortFundsAreRefusedCancelKeepsConstructionModeAndATopLevelBuildingOffersNoUpgrade()
	{
		GameSession.NewSaveFolder();
		GameSession.Play(NewGame + FirstTurnPopups + "click LowerRightButton\nwait 1\nclick YesButton\nwait 3\n");
		string save = Directory.GetFiles(GameSession.SaveFolder, "AutoSave-*.xml").Single();
		// Funds are set to 30 in the single autosave; the script later expects the build button to
		// be disabled.
		File.WriteAllText(save, Regex.Replace(File.ReadAllText(save), "<Funds>[^<]*</Funds>", "<Funds>30</Funds>"));
		string output = GameSession.Play(GameSession.ToMainMenu + "click SinglePlayerButton\nclick LoadGameButton\nwait 1\nclick 0 2\nclick LoadButton\nwait 2\n"
			+ FirstTurnPopups + "click MissionControlButton\nclick NoButton\nshow\n"
			+ "click MissionControlButton\nclick YesButton\nclick BuildOrUpgradeButton\nclick CancelButton\nshow\n"
			+ "click PAOButton\nshow\nclick OKButton\nclick VABButton\nclick ExitConstructionModeButton\nclick VABButton\nshow\n");
		// Answering No keeps construction mode off.
		Assert.Contains("ConstructionModeCheckbox [ ]", Tail(output, "click NoButton"));
		Assert.Contains("BuildOrUpgradeButton is disabled", output);
		// Cancelling the build menu leaves construction mode on with no build button on screen.
		string cancelled = Between(output, "show", "click PAOButton", "> click CancelButton");
		Assert.Contains("ConstructionModeCheckbox [x]", cancelled);
		Assert.DoesNotContain("BuildOrUpgradeButton", cancelled);
		Assert.Contains("This building cannot be upgraded any further.", Tail(output, "click PAOButton"));
		string left = Tail(output, "click ExitConstructionModeButton");
		Assert.Contains("ConstructionModeCheckbox [ ]", left);
		Assert.Contains("has not been built yet", left);

		Player player = GameSession.Player.Player;
		// Funds stay at 30 and both buildings remain unstarted, so nothing was charged or begun.
		Assert.Equal(30f, player.Funds);
		Assert.True(player.GetSpaceCenterBuildingState(Building.MissionControl).ConstructionHasNotBegunYet());
		Assert.True(player.GetSpaceCenterBuildingState(Building.VehicleAssemblyBuilding).ConstructionHasNotBegunYet());
	}
}
