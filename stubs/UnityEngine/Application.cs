// Stands in for the Unity engine's Application, PlayerPrefs, Debug and Screen. The data folder is
// the Assets folder; PlayerPrefs live in a file in the persistent data folder; the log goes to the
// console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		private static string _dataPath;
		private static string _persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Game");

		/// <summary>
		/// The Assets folder found walking up from the current folder, else from the program's folder.
		/// </summary>
		public static string dataPath
		{
			get { return _dataPath ??= FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory) ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets"); }
		}

		/// <summary>
		/// The folder for saves and PlayerPrefs (created when read); tests point it at a temporary folder.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(_persistentDataPath);
				return _persistentDataPath;
			}
			set { _persistentDataPath = value; }
		}

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
				return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>
		/// The frame loop stops after the current frame.
		/// </summary>
		public static void Quit()
		{
			FrameLoop.RequestQuit();
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open url: " + url);
		}

		private static string FindAssets(string start)
		{
			for (DirectoryInfo dir = new DirectoryInfo(start); dir is not null; dir = dir.Parent)
			{
				string assets = Path.Combine(dir.FullName, "Assets");
				if (Directory.Exists(assets)) return assets.Replace('\\', '/');
			}
			return null;
		}

		internal static void Forget()
		{
			_dataPath = null;
		}
	}

	/// <summary>
	/// Kept in `playerprefs.txt` (JSON) in the persistent data folder, written on every Set.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> _values;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (_values is null)
				{
					_values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				}
				return _values;
			}
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
		}

		internal static void Forget()
		{
			_values = null;
		}
	}

	/// <summary>
	/// Prints to the console: "[log] ", "[warning] " or "[error] " and the message.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine("[log] " + Text(message));
		}

		public static void LogWarning(object message)
		{
			Console.Out.WriteLine("[warning] " + Text(message));
		}

		public static void LogError(object message)
		{
			Console.Out.WriteLine("[error] " + Text(message));
		}

		public static void LogException(Exception exception)
		{
			string stack = string.Join(Environment.NewLine, Array.FindAll((exception.StackTrace ?? "").Split(Environment.NewLine), l => !l.Contains(" System.Reflection.")));
			Console.Out.WriteLine("[error] " + exception.GetType().FullName + ": " + exception.Message + Environment.NewLine + stack);
		}

		private static string Text(object message)
		{
			return message is null ? "Null" : message.ToString();
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1920; }
		}

		public static int height
		{
			get { return 1080; }
		}
	}
}
