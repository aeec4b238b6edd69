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

	public static GamePlayer Player { get { return GameObject.Find("GamePlayer").GetComponent<GamePlayer>(); } }
	public static GameWorld World { get { return GameObject.Find("GameWorld").GetComponent<GameWorld>(); } }
}
