/*
 * Plays scripted sessions of the game through GameSession.Play and checks the campaign rules
 * against both the printed output and the game objects left afterwards. A script is a
 * newline-separated list of commands; NewGame, EndSeason and the popup constants build its common
 * parts, and Between cuts the output down to what one screen or click produced. Each test starts
 * with NewSaveFolder, and autosaves written by one Play call are deleted, edited or loaded to set
 * up a later one.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another, which these need because they all
/// drive the same static GameSession.
/// </summary>
[Collection("game")]
public class CampaignTests
{
	/// <summary>
	/// Ends the season, shows the news overlay so its text lands in the output, then processes it;
	/// the tests split the output on that overlay's name to get one piece per season.
	/// </summary>
	const string EndSeason = "click WMEndSeasonButtonER\nwait 1\nclick YesButton\nwait 3\nshow\nclick ProcessButton\nwait 1\n";
	// Agency established, advisor, budget information (and in the GSA campaign the new objectives).
	const string FirstTurnPopups = "click ProceedButton\nwait 1\nclick ProceedButton\nwait 1\nclick OKButton\nwait 1\nclick OKButton\nwait 1\n";
	// The moon decision and two budget messages.
	const string SecondTurnPopups = "click ProceedButton\nwait 1\nclick OKButton\nwait 1\nclick OKButton\nwait 1\n";
	const string LoadAutoSave = "click SinglePlayerButton\nclick LoadGameButton\nwait 1\nclick 0 2\nclick LoadButton\nwait 2\n";

	/// <summary>
	/// Starts from the main menu, picks the given mode at Normal difficulty and clears the first
	/// turn's popups, so the script that follows begins on a running world map.
	/// </summary>
	static string NewGame(string modeButton)
	{
		return GameSession.ToMainMenu + "click SinglePlayerButton\nclick NewGameButton\nclick " + modeButton
			+ "\nclick ProceedButton\nclick NormalButton\nclick StartButton\nwait 1\n" + FirstTurnPopups;
	}

	/// <summary>
	/// Returns the output from the first occurrence of from up to the next to. The search for to
	/// starts after from's length, so a to that from itself contains is not matched. For example,
	/// with from "&gt; click LongTerm" and to "&gt; click OKButton", it returns the echoed click
	/// and the screen shown before the OK click. A missing from or to makes Substring throw, which
	/// fails the test.
	/// </summary>
	static string Between(string output, string from, string to)
	{
		string tail = output.Substring(output.IndexOf(from));
		return tail.Substring(0, tail.IndexOf(to, from.Length));
	}

	[Fact]
	public void AGSAObjectiveMetIsMarkedAccomplishedAtTheSeasonsEndAndThePAOShowsTheObjectives()
	{
		GameSession.NewSaveFolder();
		// Six clicks on EmployeeEntry 1 are made before the hire is confirmed. Later the test
		// expects the SET group to meet the short-term objective of at least 10 employees by the
		// season's end.
		string hire = "click SETCenterButton\nwait 1\nclick HireButton\nwait 1\n" + string.Concat(Enumerable.Repeat("click EmployeeEntry 1\n", 6))
			+ "click HireButton\nwait 1\nclick YesButton\nwait 1\nclick OKButton\nwait 1\nclick LowerRightButton\nwait 1\n";
		string output = GameSession.Play(NewGame("GSACampaignButton") + "click PAOButton\nwait 1\nclick LongTermCampaignObjectivesButton\nwait 1\nshow\nclick OKButton\n"
			+ "click ShortTermCampaignObjectivesButton\nwait 1\nshow\nclick OKButton\nclick LowerRightButton\nwait 1\n" + hire + EndSeason);
		Assert.Contains("'Crewed Lunar Landing'. Deadline: season 4 of 1973.", Between(output, "> click LongTerm", "> click OKButton"));
		Assert.Contains("Maintain at least 10 employees in the SET group. Deadline: season 4 of 1958.", Between(output, "> click ShortTerm", "> click OKButton"));
		Assert.Matches("10 employees in the SET group. \\|\\s+Outcome: Passed. Prestige points Granted: 10.", Between(output, "ETInterseasonOverlay\n", "> click ProcessButton"));

		Player player = GameSession.Player.Player;
		CampaignObjective staff = player.ShortTermCampaignObjectives.Single(o => o.Name == "Engineering staff");
		Assert.True(staff.HasBeenAccomplished && staff.HasBeenProcessed);
		// Prestige must equal the sum of points from the accomplished short-term objectives, so
		// nothing else may have granted prestige that season.
		Assert.Equal(player.ShortTermCampaignObjectives.Where(o => o.HasBeenAccomplished).Sum(o => o.PrestigePointsGrantedOnCompletion), player.PrestigePoints);
		// The long-term objective, due in 1973, must still be unprocessed after the first season.
		Assert.False(player.LongTermCampaignObjectives.Single().HasBeenProcessed);
	}

	[Fact]
	public void TheRivalTakesItsStartingBranchFromTheSeedAndAdvancesEachSeason()
	{
		GameSession.NewSaveFolder();
		// Played on a machine whose culture writes decimals with a comma: the data's probabilities read the same.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// A German culture writes decimals with a comma. The previous culture is put back right
		// after the run so later tests parse as before.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		string output = GameSession.Play(NewGame("NASACampaignButton") + EndSeason + SecondTurnPopups + EndSeason + "click PAOButton\nwait 1\nclick GoalsComparisonButton\nwait 1\nshow\n");
		CultureInfo.CurrentCulture = culture;
		// Skip(1) drops the output before the first news overlay, so news[0] is the first season's
		// news and news[1] the second's.
		string[] news = output.Split("ETInterseasonOverlay\n").Skip(1).ToArray();
		Assert.Contains("Opposing faction opened programs: | Sokol", news[0]);
		Assert.Contains("Opposing faction successful goals: | First Crewed Flight", news[1]);
		Assert.Matches("\"First Crewed Flight\"\\s+GoalsLabels1 \"Not achieved\"\\s+GoalsLabels2 \"Achieved on 1955.Q2\"", output.Substring(output.LastIndexOf("> show")));

		GameWorld world = GameSession.World;
		CampaignRTTMParticipant rival = world.CampaignRTTMParticipant;
		Assert.Equal(new[] { "CREWED" }, rival.ActiveCampaignBranchesIDs);
		// Progress is stored as a fraction of the branch: after two seasons on CREWED it is 2 over
		// its duration.
		Assert.Equal(2f / rival.GetActiveCampaignBranch(0).ActualDuration, rival.GetActiveCampaignBranch(0).CurrentTime);

		// The autosave taken before the second season's news holds the branch one season in: loaded, it reaches the goal again.
		File.Delete(Directory.GetFiles(GameSession.SaveFolder, "AutoSave-*-1955-1.xml").Single());
		// Reloads an autosave and plays the second season again, checking that the goal comes back
		// in the last news overlay of this run.
		output = GameSession.Play(GameSession.ToMainMenu + LoadAutoSave + SecondTurnPopups + EndSeason);
		Assert.Contains("Opposing faction successful goals: | First Crewed Flight", output.Substring(output.LastIndexOf("ETInterseasonOverlay\n")));

		// Other seeds start the rival on the other branch.
		world = GameSession.World;
		// Each of seeds 1 to 5 re-initialises the same world. Single requires one active branch
		// per seed, and the check passes if at least one seed starts on SATELLITE.
		Assert.Contains("SATELLITE", Enumerable.Range(1, 5).Select(seed => {
			world.Initialize(GameModeT.GameMode.CampaignRTTM, DifficultyLevelT.Normal, SpaceAgencyT.NASA, seed);
			return world.CampaignRTTMParticipant.ActiveCampaignBranchesIDs.Single();
		}));
	}

	[Fact]
	public void TheRivalLandsOnTheMoonAtTheEndOfItsLunarBranchAndThePlayerIsDefeated()
	{
		GameSession.NewSaveFolder();
		string output = GameSession.Play(NewGame("NASACampaignButton") + EndSeason + SecondTurnPopups + string.Concat(Enumerable.Repeat(EndSeason, 11))
			+ "show\nclick ProceedButton\nwait 2\nshow\n");
		// Seed 0: CREWED (6 seasons), then LUNAR (7 seasons) whose last season lands.
		string[] news = output.Split("ETInterseasonOverlay\n").Skip(1).ToArray();
		// One end of season before the second turn's popups and eleven after give twelve news
		// overlays. The landing must be absent from the eleventh and present in the twelfth.
		Assert.Equal(12, news.Length);
		Assert.DoesNotContain("Crewed Lunar Landing", news[10]);
		Assert.Contains("Opposing faction successful missions: | Zarya 1", news[11]);
		Assert.Contains("Opposing faction successful goals: | Crewed Lunar Landing", news[11]);
		// After the last processing the screen must be the defeat, and proceeding from it must
		// lead back to the main menu.
		Assert.Contains("TitleLabel \"Defeat\"", output.Substring(output.LastIndexOf("> click ProcessButton")));
		Assert.Contains("MainMenuOverlay", output.Substring(output.LastIndexOf("> show")));
		Assert.True(GameSession.World.CampaignRTTMParticipant.HasGoalBeenAlreadyAccomplished("MANNED_LUNAR_LANDING"));
	}

	[Fact]
	public void TheLongTermObjectiveFailedEndsTheGSACampaignAndMetIsAnnounced()
	{
		GameSession.NewSaveFolder();
		GameSession.Play(NewGame("GSACampaignButton") + "click WMEndSeasonButtonER\nwait 1\nclick YesButton\nwait 3\n");
		// Single requires exactly one autosave after the first season; each case below overwrites
		// that same file.
		string save = Directory.GetFiles(GameSession.SaveFolder, "AutoSave-*.xml").Single();
		string saved = File.ReadAllText(save);
		var cases = new[] {
			(saved.Replace("DeadlineYear=\"1973\" DeadlinePeriod=\"4\"", "DeadlineYear=\"1955\" DeadlinePeriod=\"1\""), "Failed", "You have failed the long-term objective", "MainMenuOverlay"),
			(saved.Replace("<GoalsAchievedIDs />", "<GoalsAchievedIDs><GoalAchievedID>MANNED_LUNAR_LANDING</GoalAchievedID></GoalsAchievedIDs>"), "Passed", "You have achieved the long-term objective", "WorldMapBaseScreen"),
		};
		// The first case moves the long-term deadline to the first season so it fails at once and
		// ends the game. The second marks the lunar landing as already achieved, so the objective
		// passes and play returns to the world map.
		foreach (var (edited, outcome, message, after) in cases)
		{
			// Fails if Replace matched nothing, so a change in the save's layout cannot leave a
			// case running on the unedited save.
			Assert.NotEqual(saved, edited);
			File.WriteAllText(save, edited);
			string output = GameSession.Play(GameSession.ToMainMenu + LoadAutoSave + FirstTurnPopups + EndSeason + "show\nclick OKButton\nwait 2\nshow\n");
			Assert.Contains("'Crewed Lunar Landing'. - Outcome: " + outcome + ".", Between(output, "ETInterseasonOverlay\n", "> click ProcessButton"));
			Assert.Contains(message + " of the campaign.", Between(output, "> click ProcessButton", "> click OKButton"));
			Assert.Contains(after, output.Substring(output.LastIndexOf("> show")));
			Assert.True(GameSession.Player.Player.LongTermCampaignObjectives.Single().HasBeenProcessed);
		}
	}

	[Fact]
	public void TheSameSeedGivesTheSameDrawsAndAnotherSeedOthers()
	{
		// Joins a batch of SET candidates with the generator's saved NumDraws, so the comparison
		// covers both what was drawn and how many draws were taken.
		string Draws()
		{
			GameWorld world = GameSession.World;
			return string.Join(",", world.PersonnelManagerRef.GetNextBatchOfCandidates(PersonnelManager.EmployeeTypeT.SET, 1f, world.spmRandom)) + " " + world.spmRandom.SaveData(new XmlDocument()).GetAttribute("NumDraws");
		}
		GameSession.NewSaveFolder();
		GameSession.Play(NewGame("NASASandboxButton"));
		// A new game from the menu uses seed 0, which the re-initialisation with seed 0 below
		// reproduces.
		Assert.Equal(0, GameSession.World.spmRandom.RandomSeed);
		string first = Draws();
		GameSession.Play(NewGame("NASASandboxButton"));
		Assert.Equal(first, Draws());

		GameWorld gameWorld = GameSession.World;
		gameWorld.Initialize(GameModeT.GameMode.Sandbox, DifficultyLevelT.Normal, SpaceAgencyT.NASA, 0);
		string seedZero = Draws();
		gameWorld.Initialize(GameModeT.GameMode.Sandbox, DifficultyLevelT.Normal, SpaceAgencyT.NASA, 7);
		// Only the candidates before the space are compared, because two seeds can take the same
		// number of draws.
		Assert.NotEqual(seedZero.Split(' ')[0], Draws().Split(' ')[0]);
	}
}
