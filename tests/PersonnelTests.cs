/*
 * Starts a NASA sandbox game at Normal through Play, runs personnel commands, then compares
 * numbers read from the dumped screens with the Player's active SET engineers. Shown takes the
 * text of the nth "show" up to the next command echo, and Label extracts the first number that
 * follows a label name. The EndSeason fragment starts from the roster and ends back on it, so a
 * "show" placed after it dumps the SET roster of the new season. Staff queries the player afresh
 * on each call, so it always reflects the state left by the last Play.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

// Hiring, the roster, departments, advanced training and the personnel classes.
[Collection("game")]
public class PersonnelTests
{
	/// <summary>
	/// Includes the three first-turn popups, so the commands that follow start on the world map.
	/// </summary>
	const string NewGame = "click SinglePlayerButton\nclick NewGameButton\nclick NASASandboxButton\nclick ProceedButton\nclick NormalButton\nclick StartButton\nwait 1\n"
		+ "click ProceedButton\nwait 1\nclick ProceedButton\nwait 1\nclick OKButton\nwait 1\n";
	// The SET centre's roster (five engineers at the start), then its hire overlay.
	const string OpenSETHire = "click SETCenterButton\nwait 1\nclick HireButton\nwait 1\n";
	const string ConfirmHire = "click HireButton\nclick YesButton\nclick OKButton\nwait 1\n";
	// From the roster: back to the world map, end the season (idle engineers warned), its news, its messages.
	const string EndSeason = "click InGameBackButtonER\nwait 1\nclick WMEndSeasonButtonER\nwait 1\nclick YesButton\nwait 2\nclick ProcessButton\nwait 1\n"
		+ "click OKButton\nwait 1\nclick OKButton\nwait 1\nclick SETCenterButton\nwait 1\n";
	const PersonnelManager.EmployeeTypeT SET = PersonnelManager.EmployeeTypeT.SET;

	/// <summary>
	/// Every test starts from the main menu with a fresh sandbox game.
	/// </summary>
	static string Play(string commands) { return GameSession.Play(GameSession.ToMainMenu + NewGame + commands); }

	/// <summary>
	/// parts[0] is the text before the first dump, so the nth dump is parts[n + 1], cut just after
	/// the newline that precedes the next "&gt; " echo. The last dump has no echo after it and is
	/// returned whole. For example, in "x&gt; show\nA\n&gt; click B\n&gt; show\nC", Shown(0) is
	/// "A\n" and Shown(1) is "C".
	/// </summary>
	static string Shown(string output, int n)
	{
		string[] parts = output.Split("> show\n");
		int end = parts[n + 1].IndexOf("\n> ");
		return end < 0 ? parts[n + 1] : parts[n + 1].Substring(0, end + 1);
	}

	/// <summary>
	/// Matches the label name, a space and a quote, an optional dollar sign and a signed decimal,
	/// so TotalSalaryValueLabel "$1234.5" gives 1234.5. A label that is absent leaves the group
	/// empty, and float.Parse throws.
	/// </summary>
	static float Label(string shown, string name)
	{
		return float.Parse(Regex.Match(shown, name + " \"\\$?(-?[0-9.]+)").Groups[1].Value);
	}

	static List<Employee> Staff() { return GameSession.Player.Player.GetAllActiveEmployeesFromGroup(SET); }

	[Fact]
	public void AHiredBatchJoinsTheGroupWithItsSalariesCountedAndStartsBasicTraining()
	{
		// Dump 0 is the world map, dump 1 is the hire overlay after two picks, and dump 2 is the
		// roster after confirming.
		string output = Play("show\n" + OpenSETHire + "click EmployeeEntry 1\nclick EmployeeEntry 1\nshow\n" + ConfirmHire + "show\n");
		string hire = Shown(output, 1);
		// Takes the quoted names shaped like an initial, a dot and a surname, from RecruitsGrid
		// onward in the hire overlay.
		string[] recruits = Regex.Matches(hire.Substring(hire.IndexOf("RecruitsGrid")), "\"[A-Z]\\. [A-Za-z]+\"").Select(m => m.Value.Trim('"')).ToArray();
		List<Employee> hired = Staff().Where(e => recruits.Contains(e.Name)).ToList();
		// Five engineers at the start plus two recruits.
		Assert.Equal(7, Staff().Count);
		Assert.Equal(2, hired.Count);
		Assert.All(hired, e => Assert.True(e.IsInBasicTraining() && e.SeasonsInTrainingRemaining == 2));
		// The overlay added their salaries, the roster sums them and the season's net income lost them.
		float salaries = hired.Sum(e => e.Salary);
		Assert.Equal(salaries, Label(hire, "AddedFixedCostsValueLabel"));
		string roster = Shown(output, 2);
		Assert.Equal(Staff().Sum(e => e.Salary), Label(roster, "TotalSalaryValueLabel"));
		// Takes the figure after "+" in the budget label on the map, before the hire, and on the
		// roster, after it; the difference should equal the new salaries to three decimals.
		string before = Regex.Match(Shown(output, 0), "BudgetAndFixedCostsValueLabel \"[0-9.]+ \\| \\+([0-9.]+)").Groups[1].Value;
		string after = Regex.Match(roster, "BudgetAndFixedCostsValueLabel \"[0-9.]+ \\| \\+([0-9.]+)").Groups[1].Value;
		Assert.Equal(salaries, float.Parse(before) - float.Parse(after), 3);
		Assert.Contains("Basic training for 2 seasons.", roster);
	}

	[Fact]
	public void AnEmployeeSentToAdvancedTrainingComesOutWithAHigherSkillAfterItsSeasons()
	{
		// Dump 0 is the roster, dump 1 follows the one-off course (Option1), and dumps 2 and 3
		// follow each of the two season ends.
		string output = Play("click SETCenterButton\nwait 1\nclick SendToAdvancedTrainingButton 1\nshow\nclick SpecialityButtons0\nclick Option1Button\nwait 1\nshow\n"
			+ EndSeason + "show\n" + EndSeason + "show\n");
		float skillBefore = Label(Shown(output, 0), "SkillsValuesLabels0");
		Assert.Contains("Advanced training for 2 seasons.", Shown(output, 1));
		Assert.Contains("\"395.0 | ", Shown(output, 1));
		Assert.Contains("Advanced training for 1 seasons.", Shown(output, 2));
		// Exactly one engineer has been sent once, and after two seasons that engineer is expected
		// to be available again.
		Employee trained = Staff().Single(e => e.NumberOfTimesSentToAdvancedTraining == 1);
		Assert.True(trained.IsAvailable());
		Assert.True(trained.GetSkillCompetency(0) > skillBefore + 1);
		Assert.DoesNotContain("Advanced training", Shown(output, 3));
	}

	[Fact]
	public void HiredEmployeesComeBackFromASavedGame()
	{
		GameSession.NewSaveFolder();
		Play(OpenSETHire + "click EmployeeEntry 1\nclick EmployeeEntry 1\n" + ConfirmHire
			+ "click InGameBackButtonER\nwait 1\nclick MenuButton\nclick SaveGameButton\nclick 0\nclick SaveButton\nwait 1\n");
		XmlDocument doc = new XmlDocument();
		// Serialises each engineer into a throwaway XmlDocument so that the lists, in their order,
		// can be compared as strings after loading.
		string[] saved = Staff().Select(e => e.SaveData(doc).OuterXml).ToArray();
		Assert.Equal(7, saved.Length);

		// Loads save slot 0, the one written above.
		GameSession.Play(GameSession.ToMainMenu + "click SinglePlayerButton\nclick LoadGameButton\nwait 1\nclick 0\nclick LoadButton\nwait 2\n");
		Assert.Equal(saved, Staff().Select(e => e.SaveData(doc).OuterXml).ToArray());
		Assert.Equal(2, Staff().Count(e => e.IsInBasicTraining()));
	}

	[Fact]
	public void ARaiseLiftsTheDepartmentsMoraleAndACutLowersItThreeTimesAsMuch()
	{
		// Per the assertions below, a slider value of 0.7 gives +20% and 0.4 gives -10%. Dump 0 is
		// the roster before any change, dump 1 follows the raise, dump 2 is the overlay with the
		// cut, and dump 3 follows the cut.
		string output = Play("click SETCenterButton\nwait 1\nshow\nclick ManageDepartmentButton\ntype SalaryAdjustmentSlider 0.7\nclick OKButton\nwait 1\nshow\n"
			+ "click ManageDepartmentButton\ntype SalaryAdjustmentSlider 0.4\nshow\nclick OKButton\nwait 1\nshow\n");
		float salaries = Label(Shown(output, 0), "TotalSalaryValueLabel"), morale = Label(Shown(output, 0), "PersonnelAverageMoraleValueLabel");
		// +20 %: salaries and morale up by 20 (no one reaches 100).
		Assert.Equal(salaries * 1.2f, Label(Shown(output, 1), "TotalSalaryValueLabel"), 1);
		Assert.Equal(morale + 20, Label(Shown(output, 1), "PersonnelAverageMoraleValueLabel"), 1);
		// -10 %: the overlay's projection is what the department gets, morale down by 30.
		Assert.Contains("SalaryAdjustmentValueLabel \"-10.0%\"", Shown(output, 2));
		Assert.Equal(Label(Shown(output, 2), "ProjectedDepMoraleValueLabel"), Label(Shown(output, 3), "PersonnelAverageMoraleValueLabel"));
		// +20 and then -30 leave morale 10 below where it started; for example 50 becomes 70, then
		// 40.
		Assert.Equal(morale - 10, Label(Shown(output, 3), "PersonnelAverageMoraleValueLabel"), 1);
		// The two changes compound: 1.2 × 0.9 = 1.08 times the original salaries.
		Assert.Equal(salaries * 1.2f * 0.9f, Staff().Sum(e => e.Salary), 3);
	}

	[Fact]
	public void TheRosterFiltersSortsPagesAndDismisses()
	{
		// Dump 0 is the overlay after eight picks, dump 1 is roster page 1, dump 2 is page 2, dump
		// 3 follows a filter and two sort clicks, and dump 4 follows Toggles0, before the
		// dismissal.
		string output = Play(OpenSETHire + string.Concat(Enumerable.Repeat("click EmployeeEntry 1\n", 8)) + "show\nclick OKButton\n" + ConfirmHire + "show\n"
			+ "click PaginatorNextButtonERScriptRef\nshow\nclick Filters1\nclick SortingButton\nclick SortingButton\nshow\nclick Toggles0\nshow\n"
			+ "click DismissButton 1\nclick YesButton\nwait 1\nshow\n");
		// Twelve places in the SET centre: the eighth recruit is refused.
		Assert.Contains("Max capacity personnel", Shown(output, 0));
		Assert.Contains("PersonnelCountValueLabel \"12\"", Shown(output, 1));
		Assert.Contains("NumPageValueLabel \"1 | / | 2\"", Shown(output, 1));
		// The twelve engineers fill page 1, and two are left over for page 2.
		Assert.Equal(2, Regex.Matches(Shown(output, 2), "Status: ").Count);
		// Highest morale first, back on the first page; then the engineers in training only.
		int[] morales = Regex.Matches(Shown(output, 3), "MoraleValueLabel \"([0-9]+)\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		// The morale values must already be in descending order.
		Assert.Equal(morales.OrderByDescending(m => m), morales);
		Assert.Contains("NumPageValueLabel \"1 | / | 2\"", Shown(output, 3));
		// The seven recruits are the only ones in basic training.
		Assert.Equal(7, Regex.Matches(Shown(output, 4), "Status: Basic training").Count);
		Assert.DoesNotContain("Status: Available", Shown(output, 4));
		// Dismissing one of them: eleven left, the twelfth on the inactive list.
		Assert.Equal(11, Staff().Count);
		Assert.Single(GameSession.Player.Player.GetAllActiveAndInactiveEmployeesFromGroup(SET), e => e.ActiveOrInactiveEmployeeType == ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT.Dismissed);
		Assert.DoesNotContain("[error]", output);
	}

	[Fact]
	public void ContinuousTrainingGoesOnUntilItsTargetAndAnEmployeeTakenOutKeepsPartOfItsCourse()
	{
		// Asks for continuous training (Option2) with a target of 0.1, which is refused, then
		// retries with 0.99. It then sends a second engineer on a one-off course in speciality 1,
		// ends a season, and takes entry 2 out of training.
		string output = Play("click SETCenterButton\nwait 1\nclick SendToAdvancedTrainingButton 1\nclick SpecialityButtons0\nclick Option2Button\n"
			+ "type TargetSkillLevelSlider 0.1\nclick OKButton\nshow\nclick OKButton\ntype TargetSkillLevelSlider 0.99\nclick OKButton\nwait 1\n"
			+ "click SendToAdvancedTrainingButton 1\nclick SpecialityButtons1\nclick Option1Button\nwait 1\nshow\n"
			+ EndSeason + "click RemoveFromTrainingButton 2\nclick YesButton\nshow\nclick OKButton\nwait 1\n" + EndSeason + "show\n");
		// A target under the current skill is refused.
		Assert.Contains("Target level bellow curr", Shown(output, 0));
		Assert.Contains("(Permanent -> 99.0%)", Shown(output, 1));
		Assert.Contains("\"390.0 | ", Shown(output, 1));
		Employee continuous = Staff().Single(e => e.IsInPermanentAdvancedTraining());
		Assert.Equal(2, continuous.NumberOfTimesSentToAdvancedTraining);
		Assert.Equal(2, continuous.SeasonsInTrainingRemaining);
		// Taken out after one of its two seasons: available, with part of the course.
		Employee removed = Staff().Single(e => e.NumberOfTimesSentToAdvancedTraining == 1);
		Assert.True(removed.IsAvailable());
		Assert.Matches("Removed from advanced training [1-9][0-9.]*% in the following skill: 'Human rated rockets'", Shown(output, 2));
		Assert.Contains("(Permanent -> 99.0%)", Shown(output, 3));
		// Each new course is paid for again.
		Match q2 = Regex.Match(Shown(output, 2), "BudgetAndFixedCostsValueLabel \"([0-9.]+) \\| \\+([0-9.]+)");
		float net = float.Parse(q2.Groups[2].Value);
		// The next season's budget should equal this one plus the net income, less 5, to one
		// decimal; for example 400 + 20 - 5 = 415.
		Assert.Equal(float.Parse(q2.Groups[1].Value) + net - 5, Label(Shown(output, 3), "BudgetAndFixedCostsValueLabel"), 1);
	}

	[Fact]
	public void EveryCentreHiresOneBatchAYearFromTheWorldMapOrTheBar()
	{
		// Builds the astronaut centre and mission control from the space complex, then leaves
		// construction mode.
		string build = "click AstronautCenterButton\nclick YesButton\nwait 1\nclick BuildOrUpgradeButton\nclick MissionControlButton\nclick BuildOrUpgradeButton\nclick ConstructionModeCheckbox\n";
		string worldMapSeason = "click WMEndSeasonButtonER\nwait 1\nclick YesButton\nwait 2\nclick ProcessButton\nwait 1\nclick OKButton\nwait 1\nclick OKButton\nwait 1\n";
		// Dump 0 is the astronaut hire after five picks, dump 1 the mission control hire after
		// two, dump 2 the roster that follows, dump 3 a second hire attempt, and dump 4 the
		// mission control hire three seasons later.
		string output = Play(build + worldMapSeason + "click AstronautCenterButton\nwait 1\nclick OKButton\nwait 1\n" + string.Concat(Enumerable.Repeat("click EmployeeEntry 1\n", 5))
			+ "show\nclick OKButton\n" + ConfirmHire + "click FlightControllersButton\nwait 1\nclick OKButton\nwait 1\nclick EmployeeEntry 1\nclick EmployeeEntry 1\nshow\n" + ConfirmHire
			+ "show\nclick HireButton\nshow\nclick OKButton\nclick InGameBackButtonER\nwait 1\n" + string.Concat(Enumerable.Repeat(worldMapSeason, 3))
			+ "click MissionControlButton\nwait 1\nclick HireButton\nwait 1\nshow\n");
		Player player = GameSession.Player.Player;
		// Four places in the astronaut centre.
		Assert.Contains("Max capacity personnel", Shown(output, 0));
		Assert.Equal(4, player.GetPersonnelCount(PersonnelManager.EmployeeTypeT.ASTRONAUTS));
		Assert.Equal(2, player.GetPersonnelCount(PersonnelManager.EmployeeTypeT.MISSIONCONTROL));
		// The roster opened by itself on the new group; a second batch waits for the next year.
		Assert.Contains("Mission control center:", Shown(output, 2));
		Assert.Contains("Cannot recruit more employees", Shown(output, 3));
		string nextYear = Shown(output, 4);
		// One season end before hiring plus three after it reaches the first quarter of the next
		// year.
		Assert.Contains("Q1.1956", nextYear);
		// Collects the names offered in the first mission control batch, from CandidatesGrid
		// onward.
		string[] firstBatch = Regex.Matches(Shown(output, 1).Substring(Shown(output, 1).IndexOf("CandidatesGrid")), "\"([A-Z]\\. [A-Za-z]+)\" \"Status").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(10, Regex.Matches(nextYear, "Status: Recruit").Count);
		// None of the first batch's candidates may be offered again in the new year.
		Assert.All(firstBatch, name => Assert.DoesNotContain("\"" + name + "\"", nextYear));
	}
}
