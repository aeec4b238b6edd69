/*
 * Drives the game through GameSession.Play with typed command scripts and checks three things:
 * what each `show` printed, the files left in the save folder, and the live game objects after the
 * script ends. Each test calls NewSaveFolder first so that its file counts see only its own saves.
 * A second Play in the same test reuses that folder, which is how a save made by one start is
 * loaded by the next. Shown picks out the text of one `show`, and Text quotes a game string the
 * way `show` prints it.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

// Save, load, the world-map menu, end game, preferences, about, help, links and exit.
[Collection("game")]
public class SaveLoadAndMenuTests
{
	/// <summary>
	/// From the main menu to the world map of a new game: clicks through the new-game screens, with
	/// `wait 1` between them so frames can pass before each next button is looked up.
	/// </summary>
	const string NewGame = "click SinglePlayerButton\nclick NewGameButton\nclick NASASandboxButton\nclick ProceedButton\nclick NormalButton\nclick StartButton\nwait 1\n"
		+ "click ProceedButton\nwait 1\nclick ProceedButton\nwait 1\nclick OKButton\nwait 1\n";
	/// <summary>
	/// A format string whose {0} becomes the slot button's name; for example,
	/// string.Format(SaveInSlot, 3) clicks the object named "3".
	/// </summary>
	const string SaveInSlot = "click MenuButton\nclick SaveGameButton\nclick {0}\nclick SaveButton\n";

	/// <summary>
	/// Prefixing ToMainMenu makes every script start at the main menu of a licensed start.
	/// </summary>
	static string Play(string commands) { return GameSession.Play(GameSession.ToMainMenu + commands); }

	/// <summary>
	/// Returns the text from the last occurrence of `from` to the end; if `from` is absent,
	/// LastIndexOf gives -1 and Substring throws.
	/// </summary>
	static string Tail(string output, string from) { return output.Substring(output.LastIndexOf(from)); }

	// What the Nth `show` printed (0-based).
	static string Shown(string output, int n)
	{
		// parts[0] is everything before the first `show`, so the Nth show's text is parts[n + 1].
		string[] parts = output.Split("> show\n");
		// The appended prompt makes sure IndexOf finds an end even after the last `show`; for
		// "X\n> click B", the result is "X".
		string shown = parts[n + 1] + "\n> ";
		return shown.Substring(0, shown.IndexOf("\n> ")).TrimEnd();
	}

	// A string of the game's text scripts, quoted as `show` prints it.
	static string Text(string key) { return "\"" + GameSession.World.GetCommonGameWorldOrUIString(key) + "\""; }

	static string Saved(string file) { return Path.Combine(GameSession.SaveFolder, file); }

	// The saved world, without the slot's summary (its name and the time it was saved) and the
	// random generator's draw count (showing the world map draws).
	static string SavedWorld(string file)
	{
		// Parsing the save as XML lets the comparison ignore attribute order and whitespace only
		// as far as OuterXml normalises them.
		XmlDocument doc = new XmlDocument();
		doc.Load(Saved(file));
		XmlNode world = doc.SelectSingleNode("SaveSlot/GameWorld");
		world.RemoveChild(world.SelectSingleNode("SPMRandom"));
		return world.OuterXml;
	}

	[Fact]
	public void AGameSavedAfterASeasonAndChoicesLoadsBackTheSameState()
	{
		// A fresh folder here is what lets the assertion further down expect exactly one slot
		// file.
		GameSession.NewSaveFolder();
		// Dismiss an engineer and hire a recruit, open program 00-00, end the season (its two budget messages acknowledged), save, end the game.
		string output = Play(NewGame + "click SETCenterButton\nwait 1\nclick DismissButton\nclick YesButton\nwait 1\nclick HireButton\nwait 1\n"
			+ "click EmployeeEntry\nclick HireButton\nclick YesButton\nwait 1\nclick OKButton\nwait 1\nclick OpenedProgramsButton\nclick CelestialBodiesButtons3\n"
			+ "click 0000\nclick 000\nclick OpenProgramButton\nclick YesButton\nclick OKButton\nclick LowerRightButton\nwait 1\n"
			+ "click LowerRightButton\nclick YesButton\nwait 1\nclick ProcessButton\nwait 1\nclick OKButton\nclick OKButton\nwait 1\nshow\n"
			+ string.Format(SaveInSlot, 0) + "click MenuButton\nclick EndGameButton\nshow\nclick YesButton\nwait 1\nshow\n");
		// The world map as printed before saving, kept to compare with the map shown after
		// loading.
		string worldMap = Shown(output, 0);
		Assert.Contains(Text("CONFIRM_END_GAME"), output);
		Assert.Contains("SinglePlayerButton", Tail(output, "> show"));
		// Only slot 0 was written; ending the game created no other slot file.
		Assert.Equal(new[] { "SaveSlot0.xml" }, Directory.GetFiles(GameSession.SaveFolder, "SaveSlot*").Select(Path.GetFileName));
		// Captured before the second start, which will overwrite the game's live state.
		string saved = SavedWorld("SaveSlot0.xml");

		// The next start loads it from the main menu: the same world map, and saving it again gives the same world.
		output = Play("click SinglePlayerButton\nclick LoadGameButton\nclick LoadButton\nwait 2\nshow\n" + string.Format(SaveInSlot, 1));
		// Index 0 again, because this is a new output that starts at the second start.
		Assert.Equal(worldMap, Shown(output, 0));
		Assert.Contains("Q2.1955", worldMap);
		// These checks read the objects left in place after Play returned, so they see the loaded
		// game.
		Player player = GameSession.Player.Player;
		Assert.Equal(2, GameSession.World.CurrPeriod);
		Assert.Contains(player.GetAllActiveEmployeesFromGroup(PersonnelManager.EmployeeTypeT.SET), e => e.Name == "D. Harper");
		Assert.True(player.HasInstructionMessageBeenAcknowledged("BUDGET_STGR_MSG_"));
		Assert.True(player.IsProgramOpened("00", "00"));
		// Saving the loaded game into another slot reproduces the first world exactly, which shows
		// that loading restored every saved field.
		Assert.Equal(saved, SavedWorld("SaveSlot1.xml"));
	}

	[Fact]
	public void SavingOverAUsedSlotAsksFirstAndSlotsLoadFromTheWorldMapAndAreDeleted()
	{
		GameSession.NewSaveFolder();
		// A slot file that is not XML, to check that a broken save is listed but cannot be loaded.
		File.WriteAllText(Saved("SaveSlot5.xml"), "not a save");
		string output = Play(NewGame + string.Format(SaveInSlot, 3)
			+ "click LowerRightButton\nclick YesButton\nwait 1\nclick ProcessButton\nwait 1\nclick OKButton\nclick OKButton\nwait 1\n"
			+ string.Format(SaveInSlot, 3) + "show\nclick NoButton\nshow\nclick BackButton\nclick CancelButton\n"
			// Loading slot 3 from the world map's menu takes the game back to its first season.
			+ "click MenuButton\nclick LoadGameButton\nclick 3\nclick LoadButton\nwait 2\nshow\n"
			+ "click OKButton\nclick ProceedButton\nwait 1\nclick ProceedButton\nwait 1\nclick OKButton\nwait 1\nshow\n"
			// Deleted, the slot is empty and cannot be loaded; so is the slot whose file is not a save.
			+ "click MenuButton\nclick LoadGameButton\nclick 3\nclick DeleteButton\nclick YesButton\nclick LoadButton\nclick 5\nclick LoadButton\nshow\n");
		// The first `show` follows the second save into slot 3, which is already in use.
		Assert.Contains(Text("SLOT_IN_USE"), Shown(output, 0));
		// After answering No, the save overlay is still open.
		Assert.Contains("SaveGameOverlay", Shown(output, 1));
		Assert.Contains(Text("GAME_SUCCESSFULLY_LOADED"), Shown(output, 2));
		Assert.Contains("\"Q1.1955\"", Shown(output, 3));
		Assert.Equal(1, GameSession.World.CurrPeriod);
		// Two LoadButton clicks found no active button: one for the deleted slot 3 and one for
		// slot 5; the number of split pieces minus one gives the count of occurrences.
		Assert.Equal(2, output.Split("no active object named LoadButton").Length - 1);
		// Both slots read as empty; slot 5, the one clicked last, is the one marked [x].
		Assert.Contains("3 [ ] " + Text("EMPTY_SLOT"), Shown(output, 4));
		Assert.Contains("5 [x] " + Text("EMPTY_SLOT"), Shown(output, 4));
		Assert.False(File.Exists(Saved("SaveSlot3.xml")));
		// The unreadable file stays on disk, since only slot 3 was deleted.
		Assert.True(File.Exists(Saved("SaveSlot5.xml")));
	}

	[Fact]
	public void ClearingTheAutosavesKeepsTheFiveNewest()
	{
		GameSession.NewSaveFolder();
		for (int i = 1; i <= 7; i++)
		{
			// Stamps grow with i, and Funds is i * 100; for example, i = 3 gives "-1955-3" and
			// funds 300, so each save's funds show which file it is.
			string stamp = "2025-01-0" + i + "-120000-1955-" + i;
			File.WriteAllText(Saved("AutoSave-" + stamp + ".xml"), "<SaveSlot TimeSaved=\"12:00:00\" DateSaved=\"0" + i + "/01/2025\" GameMode=\"Sandbox\" "
				+ "GameDate=\"1.1955\" PrestigePoints=\"0\" Funds=\"" + i * 100 + "\"><GameWorld/></SaveSlot>");
			File.WriteAllText(Saved("AllSaveStats-" + stamp + ".csv"), "");
		}
		string output = Play("click SinglePlayerButton\nclick LoadGameButton\nshow\nclick ClearAutosaveFilesButton\nshow\nclick YesButton\nshow\n");
		// The list shows the five newest, the newest as AutoSave 1; clearing deletes the two oldest, of both kinds.
		string list = Shown(output, 0);
		Assert.Contains("\"AutoSave 1\"", list);
		Assert.DoesNotContain("\"AutoSave 6\"", list);
		// AutoSave 5 must show funds 300 (i = 3) and AutoSave 1 funds 700 (i = 7), so the list
		// runs newest first from i = 7 down to i = 3; the indices must ascend.
		int[] order = new[] { "\"AutoSave 5\"", "\"300\"", "\"AutoSave 1\"", "\"700\"" }.Select(text => list.IndexOf(text)).ToArray();
		Assert.Equal(order.OrderBy(i => i), order);
		// A missing text would give -1 and could still sort in order, so each text must also be
		// found.
		Assert.DoesNotContain(-1, order);
		Assert.DoesNotContain("\"200\"", list);
		Assert.Contains(Text("DELETE_AUTOSAVE_AND_STATS_FILES"), Shown(output, 1));
		foreach (string pattern in new[] { "AutoSave-*.xml", "AllSaveStats-*.csv" })
			Assert.Equal(new[] { 3, 4, 5, 6, 7 }, Directory.GetFiles(GameSession.SaveFolder, pattern).Select(f => f[f.Length - 5] - '0').OrderBy(i => i));
		// The two files removed were never listed, so the list is unchanged.
		Assert.Equal(list, Shown(output, 2));
	}

	[Fact]
	public void AVolumeAndALanguageSetInThePreferencesAreReadBackAtTheNextStart()
	{
		GameSession.NewSaveFolder();
		// Sets music to 0.25, sound effects to 0.5, and picks language toggle 2; the language
		// takes effect only at the next start.
		string output = Play("click PreferencesButton\ntype MusicVolumeSlider 0.25\nclick SoundEffectsTab\ntype SoundEffectsSlider 0.5\n"
			+ "click LanguageTab\nclick LanguageSelectionToggles2\nshow\nclick OKButton\nclick BackButton\nshow\n");
		Assert.Contains("changed to French. Please restart the game", Shown(output, 0));
		Assert.Contains(Text("SINGLE_PLAYER"), Shown(output, 1));
		// Still the first language's string, since this start did not switch.
		string english = Text("SINGLE_PLAYER");

		// Each tab shows only its own sub-menu's widgets.
		output = Play("show\nclick PreferencesButton\nshow\nclick SoundEffectsTab\nshow\nclick LanguageTab\nshow\n");
		Assert.Contains(Text("SINGLE_PLAYER"), Shown(output, 0));
		Assert.DoesNotContain(english, Shown(output, 0));
		Assert.Contains("MusicVolumeSlider value 0.25", Shown(output, 1));
		Assert.Contains("SoundEffectsSlider value 0.5", Shown(output, 2));
		Assert.Contains("LanguageSelectionToggles2 [x]", Shown(output, 3));
		// Pairs of a `show` index and a widget that must not appear on that tab.
		foreach ((int tab, string other) in new[] { (1, "SoundEffectsSlider"), (1, "LanguageSelectionToggles"), (2, "MusicVolumeSlider"), (2, "LanguageSelectionToggles"), (3, "VolumeSlider"), (3, "SoundEffectsSlider") })
			Assert.DoesNotContain(other, Shown(output, tab));
		// The saved volumes are applied to the audio categories at start.
		Assert.Equal(0.25f, AudioController.GetCategory("MainPlaylist").Volume);
		Assert.Equal(0.5f, AudioController.GetCategory("MissionAnimationsSndFXs").Volume);
	}

	[Fact]
	public void AboutHelpMessagesLinksWorldMapMenuEndGameAndExit()
	{
		GameSession.NewSaveFolder();
		string output = Play("click AboutButton\nshow\nclick DoneButton\nclick ContestButtonER\n" + NewGame
			+ "click HQButton\nwait 1\nclick CelestialBodiesButtons3\nwait 1\nclick HelpButtonProgramCategoriesList\nshow\nclick OKButton\nclick BackButton\nclick LowerRightButton\nwait 1\n"
			+ "click HelpButton\nshow\nclick OKButton\nshow\nclick OKButton\n"
			+ "click ReportBugButton\nclick NoButton\nclick ReportBugButton\nclick YesButton\nclick EAPButton\nclick YesButton\n"
			+ "click MenuButton\nclick SettingsButton\nshow\nclick BackButton\nclick EndGameButton\nclick NoButton\nclick EndGameButton\nclick YesButton\nwait 1\n"
			+ "click ExitButton\n");
		Assert.Contains("\"Version " + SPMConstants.VersionNumber + " (" + SPMConstants.BuildDate + ")", Shown(output, 0));
		// The contest closed long ago: its button stays hidden.
		Assert.Contains("no active object named ContestButtonER", output);
		// One help message, then a series of two: each is remembered once acknowledged.
		Assert.Contains(Text("HELP_PGM_CTGS_LIST"), Shown(output, 1));
		Assert.Contains(Text("BUDGET_STGR_MSG_1"), Shown(output, 2));
		Assert.Contains(Text("BUDGET_STGR_MSG_2"), Shown(output, 3));
		Assert.True(GameSession.Player.Player.HasInstructionMessageBeenAcknowledged("HELP_PGM_CTGS_LIST"));
		Assert.True(GameSession.Player.Player.HasInstructionMessageBeenAcknowledged("BUDGET_STGR_MSG_"));
		// Two clicks opened forum links, counted as split pieces minus one.
		Assert.Equal(2, output.Split("open url: http://www.forum-").Length - 1);
		Assert.Contains("open url: http://www.publisher.example/", output);
		Assert.Contains("Overlays/MainMenu/PreferencesOverlay", Shown(output, 4));
		// The exit button ends the run, so its line is the last thing printed.
		Assert.EndsWith("application quit\n", output);
		// The game was ended without saving, so no XML save was written.
		Assert.Empty(Directory.GetFiles(GameSession.SaveFolder, "*.xml"));
	}
}
