// Stands in for the IniParser class: reads an ini file ([Section] lines, then Key=Value lines),
// finds sections and keys whatever their case, and writes the settings back to the same file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class IniParser
{
	private readonly string _iniFilePath;
	private readonly Dictionary<string, Dictionary<string, string>> _sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

	public IniParser(string iniPath)
	{
		_iniFilePath = iniPath;
		if (!File.Exists(iniPath))
		{
			throw new FileNotFoundException("Unable to locate " + iniPath);
		}

		string section = "ROOT";
		foreach (string rawLine in File.ReadAllLines(iniPath))
		{
			string line = rawLine.Trim();
			if (line.Length == 0)
			{
				continue;
			}
			if (line.StartsWith("[") && line.EndsWith("]"))
			{
				section = line.Substring(1, line.Length - 2);
				continue;
			}
			string[] keyPair = line.Split(new char[] { '=' }, 2);
			AddSetting(section, keyPair[0].Trim(), keyPair.Length > 1 ? keyPair[1].Trim() : null);
		}
	}

	/// <summary>
	/// The value of a key, or null when the section or the key is missing.
	/// </summary>
	public string GetSetting(string sectionName, string settingName)
	{
		Dictionary<string, string> settings;
		string value;
		if (_sections.TryGetValue(sectionName, out settings) && settings.TryGetValue(settingName, out value))
		{
			return value;
		}
		return null;
	}

	/// <summary>
	/// Adds the key, or replaces its value; written to the file only by SaveSettings.
	/// </summary>
	public void AddSetting(string sectionName, string settingName, string settingValue)
	{
		Dictionary<string, string> settings;
		if (!_sections.TryGetValue(sectionName, out settings))
		{
			settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			_sections[sectionName] = settings;
		}
		settings[settingName] = settingValue;
	}

	public void SaveSettings()
	{
		StringBuilder text = new StringBuilder();
		foreach (KeyValuePair<string, Dictionary<string, string>> section in _sections)
		{
			if (text.Length > 0)
			{
				text.Append('\n');
			}
			text.Append('[').Append(section.Key).Append("]\n");
			foreach (KeyValuePair<string, string> setting in section.Value)
			{
				text.Append(setting.Key);
				if (setting.Value != null)
				{
					text.Append('=').Append(setting.Value);
				}
				text.Append('\n');
			}
		}
		// Written whole, then moved in place: a game running alongside never reads it half written
		string writtenPath = _iniFilePath + "." + Environment.ProcessId + ".tmp";
		File.WriteAllText(writtenPath, text.ToString());
		File.Move(writtenPath, _iniFilePath, true);
	}
}
