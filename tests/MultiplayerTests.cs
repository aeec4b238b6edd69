/*
 * Starts one PBEM server process per test class and plays accounts against it, each from its own
 * save folder, as separate machines would. Accounts are registered, logged in, create, join, list
 * and cancel challenges, and play turns until one surrenders. Assertions read both the game's
 * screens and the server exchanges that the run prints, such as the "TurnNum=" parameters and JSON
 * fields. Each test's logins get a random six-character suffix, so they are new even on a server
 * that already holds earlier runs' accounts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// Starts the multiplayer server stand-in (built alongside the tests) at the address of the
/// [PBEM] ServerURL setting, and stops it after the tests. A stand-in already answering there is used as it is.
/// </summary>
public class PBEMServerFixture : IDisposable
{
	/// <summary>
	/// The server process, started in the constructor and killed in Dispose.
	/// </summary>
	private readonly Process _server;

	public PBEMServerFixture()
	{
		// Two directories up from this source file, settings.ini under Assets holds the ServerURL
		// the game itself uses.
		string settings = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(ThisFile())), "Assets", "settings.ini"));
		Uri serverURL = new Uri(Regex.Match(settings, @"ServerURL=(\S+)").Groups[1].Value);
		// The server assembly's path comes from the test assembly's PBEMServerDll metadata; First
		// throws InvalidOperationException if that entry is absent.
		string dll = typeof(PBEMServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "PBEMServerDll").Value;
		// Both streams are redirected and then read asynchronously, so the server's logging cannot
		// block on a full pipe.
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
		// GetLeftPart(Authority) keeps only scheme, host and port for --urls. The client version
		// sent is the game's own version constant.
		foreach (string arg in new[] { dll, "--urls", serverURL.GetLeftPart(UriPartial.Authority), "--ClientVersion", SPMConstants.VersionNumber })
			start.ArgumentList.Add(arg);
		_server = Process.Start(start);
		_server.BeginOutputReadLine();
		_server.BeginErrorReadLine();
		using HttpClient client = new HttpClient();
		// Polls up to 100 times, 200 ms apart (about 20 seconds), returning on the first answered
		// request.
		for (int i = 0; i < 100; i++)
		{
			// Wait wraps a failed request, whether refused or a non-success status, in
			// AggregateException, which is caught to retry.
			try { client.GetStringAsync(new Uri(serverURL, "info.php")).Wait(); return; }
			catch (AggregateException) { Thread.Sleep(200); }
		}
		throw new InvalidOperationException("the server stand-in did not start: " + dll);
	}

	public void Dispose()
	{
		// Kills the process only if it is still running, and waits before releasing the handle.
		if (!_server.HasExited) { _server.Kill(); _server.WaitForExit(); }
		_server.Dispose();
	}

	private static string ThisFile([CallerFilePath] string path = null) { return path; }
}

/// <summary>
/// Multiplayer through the server stand-in. Each account plays from its own save folder (its own
/// machine); logins are new on each run, so a stand-in left running does not matter.
/// </summary>
[Collection("game")]
public class MultiplayerTests : IClassFixture<PBEMServerFixture>
{
	/// <summary>
	/// xUnit creates a new class instance for each test, so each test gets its own suffix.
	/// </summary>
	private readonly string _id = Guid.NewGuid().ToString("N").Substring(0, 6);

	private const string Uploaded = "Game uploaded to server redirect to multiplayer screen";

	// The first turn of an agency: chat box, the two notifications, the budget popup, End Season, the end-of-turn message
	private const string FirstTurn = "click OKButton\nclick ProceedButton\nclick ProceedButton\nclick OKButton\nclick LowerRightButton\nclick YesButton\n"
		+ "type MessageInput Your turn\nclick OKButton\nshow\nclick OKButton\n";

	private static string Play(string folder, string commands)
	{
		// Setting SaveFolder first stops GameSession.Play from creating a new folder, so the run
		// continues that account's machine.
		GameSession.SaveFolder = folder;
		return GameSession.Play(GameSession.ToMainMenu + commands);
	}

	/// <summary>A new machine's save folder, with a registered account on it (logged out, as registering leaves it).</summary>
	private static string Register(string login, out string output)
	{
		GameSession.NewSaveFolder();
		// "click NoButton" answers the question shown on entering multiplayer; registering leaves
		// the account logged out.
		output = Play(GameSession.SaveFolder, "click MultiplayerButtonER\nclick NoButton\nclick RegisterButtonER\ntype LoginValueLabel " + login
			+ "\ntype PasswordValueLabel secret+1\ntype ConfirmPasswordValueLabel secret+1\ntype EMailValueLabel " + login + "@example.com\nclick ActionButton\nshow\n");
		return GameSession.SaveFolder;
	}

	private static string LogIn(string login, string password = "secret+1", bool keepCredentials = false)
	{
		// The checkbox is ticked before the action button so the login is stored in that save
		// folder.
		return "click MultiplayerButtonER\ntype LoginValueLabel " + login + "\ntype PasswordValueLabel " + password + "\n"
			+ (keepCredentials ? "click SaveMPCredentialsCheckbox\n" : "") + "click ActionButton\n";
	}

	[Fact]
	public void TwoAccountsPlayAChallengeUntilOneSurrendersAndItIsFinishedForBoth()
	{
		string alice = "alice" + _id, bob = "bob" + _id, output;
		string aliceFolder = Register(alice, out output), bobFolder = Register(bob, out output);
		// Alice stores her credentials here, which is why her later runs open multiplayer with
		// only ActionButton and type no login.
		output = Play(aliceFolder, LogIn(alice, keepCredentials: true) + "click CreateChallengeButton\nclick FreeformButton\nclick NASAButton\ntype ChallengePasswordValueLabel ab#cd\n"
			+ "type ChallengeConfirmPasswordValueLabel ab#cd\ntype GameCommentsValueLabel Good luck\nclick ActionButton\nshow\n");
		Assert.Contains("Multiplayer challenge successfully created", output);

		// Bob joins the private challenge (a wrong password first), picks GSA and plays the first turn
		output = Play(bobFolder, LogIn(bob) + "click JoinChallengeButton\nshow\nclick ActionButton\ntype PasswordField wxyz\nclick ActionButton\nshow\nclick OKButton\n"
			+ "type PasswordField ab#cd\nclick ActionButton\nclick Option3Button\nshow\nclick OKButton\n" + FirstTurn);
		Assert.Contains("GameCommentsLabel \"Good luck\"", output);
		Assert.Contains("The password you entered is incorrect", output);
		Assert.Contains("Play first turn as GSA", output);
		// After Bob's first turn the upload announces turn 2, with the game not over.
		Assert.Contains("TurnNum=2&GameOver=0", output);
		Assert.Contains(Uploaded, output);

		// Alice sees it is her turn, downloads it, reads Bob's message and plays her first turn
		output = Play(aliceFolder, "click MultiplayerButtonER\nclick ActionButton\nclick GamesInProgressButton\nclick ActionButton\nshow\n" + FirstTurn);
		Assert.Contains("\"TurnPlayer\":\"" + alice + "\"", output);
		Assert.Contains(bob + " at turn #1 said: Your turn", output);
		Assert.Contains("PlayerNext=" + bob + "&", output);
		Assert.Contains(Uploaded, output);

		// Bob resumes on the interseason news, returns to the lobby, resumes on the world map and surrenders
		output = Play(bobFolder, LogIn(bob) + "click GamesInProgressButton\nclick ActionButton\nshow\nclick ProcessButton\nclick OKButton\nclick OKButton\nclick OKButton\n"
			+ "click MenuButton\nclick ReturnToLobbyButton\nclick YesButton\nclick OKButton\nclick GamesInProgressButton\nclick ActionButton\n"
			+ "click OKButton\nclick MenuButton\nclick SurrenderButton\nclick YesButton\nclick OKButton\n"
			+ "click GamesInProgressButton\nclick ActionButton\nshow\n");
		Assert.Contains("ScreenNameLabel \"Interseason\"", output);
		Assert.Contains("TurnNum=3&GameOver=0", output);
		// Turn 3 is Bob's season end, and his surrender uploads turn 4 marked over and resigned.
		Assert.Contains("TurnNum=4&GameOver=1&Resigned=1", output);
		Assert.Contains("Multiplayer selected game has ended", output);

		output = Play(aliceFolder, "click MultiplayerButtonER\nclick ActionButton\nclick GamesInProgressButton\nclick ActionButton\nshow\n");
		Assert.Contains("\"GameOver\":\"true\"", output);
		Assert.Contains("\"WinningSide\":\"1\"", output);
		Assert.Contains("Multiplayer selected game has ended", output);
	}

	[Fact]
	public void LoginReportsAWrongPasswordAndKeepsTheCredentialsWhenAsked()
	{
		string carol = "carol" + _id, output;
		string folder = Register(carol, out output);
		// A successful registration answers error code 0.
		Assert.Contains("\"ErrorCode\":\"0\",\"SerialNum\"", output);
		// Registering the same login from a new folder is refused; that folder is discarded.
		Register(carol, out output);
		Assert.Contains("That username is already in use.", output);

		output = Play(folder, LogIn(carol, "wrong1") + "show\nclick OKButton\ntype PasswordValueLabel secret+1\nclick SaveMPCredentialsCheckbox\nclick ActionButton\nshow\n");
		Assert.Contains("The username & password do not match.", output);
		// After the correct password the lobby shows CreateChallengeButton.
		Assert.Contains("CreateChallengeButton", output.Substring(output.LastIndexOf("> show")));
		// A new run from the same folder finds the login filled in and the checkbox ticked.
		output = Play(folder, "click MultiplayerButtonER\nshow\n");
		Assert.Contains("LoginValueLabel input \"" + carol + "\"", output);
		Assert.Contains("SaveMPCredentialsCheckbox [x]", output);
	}

	[Fact]
	public void ChallengeFormIsCheckedAndMyChallengesCanBeListedAndCancelled()
	{
		string dave = "dave" + _id, output;
		string folder = Register(dave, out output);
		// The scripted attempts are: GSA in Cold War mode (refused); a Soviet Cold War challenge
		// with mismatched passwords, then a password too short; the same with empty passwords
		// (created). A NASA Freeform challenge follows, then the hosted list is shown, its first
		// entry cancelled and the list shown again.
		output = Play(folder, LogIn(dave) + "click CreateChallengeButton\nclick FreeformButton\nclick GSAButton\nclick ColdWarButton\nclick ActionButton\nshow\nclick OKButton\n"
			+ "click SovietButton\ntype ChallengePasswordValueLabel ab#cd\ntype ChallengeConfirmPasswordValueLabel abce\nclick ActionButton\nshow\nclick OKButton\n"
			+ "type ChallengeConfirmPasswordValueLabel abc\ntype ChallengePasswordValueLabel abc\nclick ActionButton\nshow\nclick OKButton\n"
			+ "type ChallengeConfirmPasswordValueLabel \"\"\ntype ChallengePasswordValueLabel \"\"\nclick ActionButton\nclick OKButton\n"
			+ "click CreateChallengeButton\nclick FreeformButton\nclick NASAButton\nclick ActionButton\nclick OKButton\n"
			+ "click HostedGamesNotYetAcceptedButton\nshow\nclick ActionButton\nclick YesButton\nshow\n");
		Assert.Contains("The GSA cannot play the Cold War mode.", output);
		Assert.Contains("Values password field not match", output);
		Assert.Contains("Password length wrong", output);
		// The first four parts precede the list, leaving the list before (lists[0]) and after
		// (lists[1]) the cancel.
		string[] lists = output.Split("> show").Skip(4).ToArray();
		Assert.Contains("001 [button] \"False\" \"Freeform\" \"NASA\"", lists[0]);
		Assert.Contains("000 [button] \"False\" \"ColdWar\" \"Soviet\"", lists[0]);
		Assert.Contains("cancel_challenge.php?ChallengeID=", lists[0]);
		// The NASA challenge has moved to 000 and the Cold War one is gone, so the cancel removed
		// the 000 entry.
		Assert.Contains("000 [button] \"False\" \"Freeform\" \"NASA\"", lists[1]);
		Assert.DoesNotContain("\"ColdWar\"", lists[1]);
	}
}
