// Stands in for the NGUI widget library: NGUITools helpers and the Localization language setting.
using UnityEngine;

public static class NGUITools
{
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
	}

	/// <summary>
	/// The first T on the object, or null: unlike GetComponent, never adds one.
	/// </summary>
	internal static T Find<T>(GameObject go) where T : Component
	{
		T[] found = go.GetComponents<T>();
		return found.Length > 0 ? found[0] : null;
	}
}

/// <summary>
/// The chosen language is kept in PlayerPrefs ("Language"); the known languages are the columns
/// after KEY in the first line of the Resources text "Localization", if there is one.
/// </summary>
public static class Localization
{
	public static string[] knownLanguages
	{
		get
		{
			TextAsset asset = Resources.Load("Localization") as TextAsset;
			if (asset == null) return null;
			string[] header = asset.text.Split('\n')[0].Trim().Split(',');
			return header.Length > 1 ? header[1..] : null;
		}
	}

	public static string language
	{
		get { return PlayerPrefs.GetString("Language", "English"); }
		set { PlayerPrefs.SetString("Language", value); }
	}
}
