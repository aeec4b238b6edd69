using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

// Issue 9 (save, load, world-map menu, end game) and issue 15 (preferences, about, help, links, exit).
[Collection("game")]
public class SaveLoadAndMenuTests
{
	const string NewGame = "click SinglePlayerButton\nclick NewGameButton\nclick NASASandboxButton\nclick ProceedButton\nclick NormalButton\nclick StartButton\nwait 1\n"
		+ "click ProceedButton\nwait 1\nclick ProceedButton\nwait 1\nclick OKButton\nwait 1\n";
	const string SaveInSlot = "click MenuButton\nclick SaveGameButton\nclick {0}\nclick SaveButton\n";

	static string Play(string commands) { return GameSession.Play(GameSession.ToMainMenu + commands); }

	static string Tail(string output, string from) { return output.Substring(output.LastIndexOf(from)); }

	// What the Nth `show` printed (0-based).
	static string Shown(string output, int n)
	{
		string[] parts = output.Split("> show\n");
		return parts[n + 1].Substring(0, parts[n + 1].IndexOf("\n> "));
	}

	static string Saved(string file) { return Path.Combine(GameSession.SaveFolder, file); }

	// The saved world, without the slot's summary (its name and the time it was saved) and the
	// random generator's draw count (showing the world map draws).
	static string SavedWorld(string file)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Saved(file));
		XmlNode world = doc.SelectSingleNode("SaveSlot/GameWorld");
		world.RemoveChild(world.SelectSingleNode("SPMRandom"));
		return world.OuterXml;
	}

	[Fact]
	public void AGameSavedAfterASeasonAndChoicesLoadsBackTheSameState()
	{
		GameSession.NewSaveFolder();
		// Dismiss an engineer and hire a recruit, end the season (its two budget messages acknowledged), save, end the game.
		string output = Play(NewGame + "click SETCenterButton\nwait 1\nclick DismissButton\nclick YesButton\nwait 1\nclick HireButton\nwait 1\n"
			+ "click EmployeeEntry\nclick HireButton\nclick YesButton\nwait 1\nclick OKButton\nwait 1\nclick LowerRightButton\nwait 1\n"
			+ "click LowerRightButton\nclick YesButton\nwait 1\nclick ProcessButton\nwait 1\nclick OKButton\nclick OKButton\nwait 1\nshow\n"
			+ string.Format(SaveInSlot, 0) + "click MenuButton\nclick EndGameButton\nshow\nclick YesButton\nwait 1\nshow\n");
		string worldMap = Shown(output, 0);
		Player player = GameSession.Player.Player;
		Assert.Contains("Confirm end game", output);
		Assert.Contains("SinglePlayerButton", Tail(output, "> show"));
		Assert.Equal(new[] { "SaveSlot0.xml" }, Directory.GetFiles(GameSession.SaveFolder, "SaveSlot*").Select(Path.GetFileName));
		string saved = SavedWorld("SaveSlot0.xml");

		// The next start loads it from the main menu: the same world map, and saving it again gives the same world.
		output = Play("click SinglePlayerButton\nclick LoadGameButton\nclick LoadButton\nwait 2\nshow\n" + string.Format(SaveInSlot, 1));
		Assert.Equal(worldMap, Shown(output, 0));
		Assert.Contains("Q2.1955", worldMap);
		player = GameSession.Player.Player;
		Assert.Equal(2, GameSession.World.CurrPeriod);
		Assert.Contains(player.GetAllActiveEmployeesFromGroup(PersonnelManager.EmployeeTypeT.SET), e => e.Name == "D. Harper");
		Assert.True(player.HasInstructionMessageBeenAcknowledged("BUDGET_STGR_MSG_"));
		File.WriteAllText("/tmp/j915/a.xml", saved); File.WriteAllText("/tmp/j915/b.xml", SavedWorld("SaveSlot1.xml"));
		Assert.Equal(saved, SavedWorld("SaveSlot1.xml"));
	}
}
