using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Boots the game in this process the way its start does and plays it with typed commands,
/// returning what it printed. Tests begin behind the Steam licence check: only they may grant it.
/// </summary>
public static class GameSession
{
	public static string SaveFolder;

	/// <summary>A fresh folder for saves and player preferences.</summary>
	public static void NewSaveFolder()
	{
		SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(SaveFolder);
	}

	public static string Play(string commands, bool grantLicence = true)
	{
		if (SaveFolder == null) NewSaveFolder();
		FrameLoop.Reset();
		SteamManager.RevokeLicence();
		if (grantLicence) SteamManager.GrantLicenceForTests();
		Application.persistentDataPath = SaveFolder;
		Directory.SetCurrentDirectory(Path.GetDirectoryName(Path.GetDirectoryName(ThisFile())));
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			GameStart.Boot();
			FrameLoop.Run(new StringReader(commands), UICommands.Execute);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	private static string ThisFile([CallerFilePath] string path = null) { return path; }

	/// <summary>The commands that take a licensed start to the main menu.</summary>
	public const string ToMainMenu = "wait 10\n";

	/// <summary>From the world map of a new NASA sandbox game, past its first notifications, to Q4 1955:
	/// Q1 builds mission control, the VAB and the astronaut center; Q2 hires five flight controllers and
	/// two astronauts and opens programs 00-00 and 28-00 with the Sparrow rocket; Q2 and Q3 end.</summary>
	public const string ToSeasonFour = "click MissionControlButton\nclick YesButton\nclick BuildOrUpgradeButton\nclick VABButton\nclick BuildOrUpgradeButton\n"
		+ "click AstronautCenterButton\nclick BuildOrUpgradeButton\nclick LowerRightButton\nclick YesButton\nclick ProcessButton\nclick OKButton\nclick OKButton\n"
		+ "click MissionControlButton\nclick OKButton\nclick EmployeeEntry\nclick EmployeeEntry\nclick EmployeeEntry\nclick EmployeeEntry\nclick EmployeeEntry\n"
		+ "click HireButton\nclick YesButton\nclick OKButton\nclick AstronautsButton\nclick OKButton\nclick EmployeeEntry\nclick EmployeeEntry\nclick HireButton\nclick YesButton\nclick OKButton\n"
		+ "click OpenedProgramsButton\nclick CelestialBodiesButtons3\nclick 0000\nclick 000\nclick OpenProgramButton\nclick YesButton\nclick OKButton\n"
		+ "click 000\nclick YesButton\nclick OpenRocketProgramButtonGO\nclick YesButton\nclick NoButton\n"
		+ "click HQNavBarSolarSystemButtonERScriptRef\nclick CelestialBodiesButtons3\nclick 0003\nclick 000\nclick OpenProgramButton\nclick YesButton\nclick OKButton\n"
		+ "click 000\nclick SelectRocketButtonGO\nclick LowerRightButton\nclick LowerRightButton\nclick YesButton\nclick ProcessButton\n"
		+ "click LowerRightButton\nclick YesButton\nclick ProcessButton\n";

	public static GamePlayer Player { get { return GameObject.Find("GamePlayer").GetComponent<GamePlayer>(); } }
	public static GameWorld World { get { return GameObject.Find("GameWorld").GetComponent<GameWorld>(); } }
}
