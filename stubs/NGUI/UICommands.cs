// Stands in for the NGUI widget library's input and screen: the typed commands that take the
// place of the player's mouse and keyboard, and of what the screen shows.
//   show                 the active UI as text, then the objects that can be clicked
//   click NAME [N]       OnClick to the Nth active object named NAME (or carrying a component of class NAME)
//   type NAME [N] TEXT   sets the Nth input field's value (or a slider's, from a number); N only before more text
//   select NAME VALUE    picks an item of a popup list
// Names match with or without "(Clone)"; a NAME with spaces may be written in double quotes.
// Overlays covered by another one sit on layer 10, which no UI camera sends input to: they show as
// one "[covered]" line and take no clicks, typing or selections. Nor do objects whose UI camera
// (the nearest UICamera above them) is switched off: they show without their "[button]" marks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class UICommands
{
	const int CoveredLayer = 10;

	static readonly Dictionary<Type, bool> _hasOnClick = new Dictionary<Type, bool>();

	public static bool Execute(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "show": Show(); return true;
			case "click": Click(rest); return true;
			case "type": TypeText(rest); return true;
			case "select": Select(rest); return true;
		}
		return false;
	}

	#region Commands
	static void Click(string rest)
	{
		string name = rest;
		int n = 1;
		int space = rest.LastIndexOf(' ');
		if (space > 0 && int.TryParse(rest.Substring(space + 1), out int number))
		{
			n = number;
			name = rest.Substring(0, space).Trim();
		}
		name = Unquote(name);
		List<GameObject> named = ActiveObjects().FindAll(o => Matches(o, name));
		if (named.Count > 0 && !named.Exists(CameraOn))
		{
			Console.WriteLine(name + " takes no clicks now: its UI camera is off");
			return;
		}
		GameObject go = Find(name, n, "object", CameraOn);
		if (go == null) return;
		if (!MouseOn())
		{
			Console.WriteLine("mouse input is off: click on " + ShortPath(go) + " ignored");
			return;
		}
		if (IsDisabled(go))
		{
			Console.WriteLine(ShortPath(go) + " is disabled");
			return;
		}
		Console.WriteLine("clicked " + ShortPath(go) + (n > 1 ? " #" + n : "") + (IsClickable(go) ? "" : " (nothing takes the click)"));
		Input.ClickForOneFrame();
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	static void TypeText(string rest)
	{
		string text;
		string name = FirstWord(rest, out text);
		int n = 1;
		string[] words = text.Split(' ', 2);
		if (words.Length == 2 && int.TryParse(words[0], out int number))
		{
			n = number;
			text = Unquote(words[1]);
		}
		GameObject go = Find(name, n, "input or slider", o => Has<UIInput>(o) || Has<UIProgressBar>(o));
		if (go == null) return;
		if (Has<UIInput>(go))
		{
			NGUITools.Find<UIInput>(go).value = text;
			Console.WriteLine("typed \"" + text + "\" into " + ShortPath(go));
			return;
		}
		if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
		{
			Console.WriteLine(ShortPath(go) + " takes a number from 0 to 1");
			return;
		}
		UIProgressBar bar = NGUITools.Find<UIProgressBar>(go);
		bar.value = value;
		Console.WriteLine("set " + ShortPath(go) + " to " + Number(bar.value));
	}

	static void Select(string rest)
	{
		string item;
		string name = FirstWord(rest, out item);
		GameObject go = Find(name, 1, "popup list", Has<UIPopupList>);
		if (go == null) return;
		UIPopupList list = NGUITools.Find<UIPopupList>(go);
		string chosen = list.items.Find(i => i == item) ?? list.items.Find(i => string.Equals(i, item, StringComparison.OrdinalIgnoreCase));
		if (chosen == null)
		{
			Console.WriteLine("no item \"" + item + "\" in " + ShortPath(go) + " (items: " + string.Join(", ", list.items) + ")");
			return;
		}
		Console.WriteLine("selected \"" + chosen + "\" in " + ShortPath(go));
		list.value = chosen;
	}

	/// <summary>
	/// Prints one line per object worth showing, indented by depth; objects with nothing to show
	/// are left out, or folded into their one shown child's path. A clickable object with no
	/// clickable object below it carries the texts of its labels on its own line.
	/// </summary>
	static void Show()
	{
		StringBuilder sb = new StringBuilder();
		List<string> buttons = new List<string>();
		Dictionary<string, int> counts = new Dictionary<string, int>();
		foreach (GameObject go in FrameLoop.AllObjects)
		{
			if (go.transform.parent == null && go.activeInHierarchy) Render(go.transform, 0, "", sb);
		}
		foreach (GameObject go in ActiveObjects())
		{
			if (!IsClickable(go) || IsDisabled(go) || !CameraOn(go)) continue;
			string name = Plain(go.name);
			if (!counts.ContainsKey(name))
			{
				counts[name] = 0;
				buttons.Add(name);
			}
			counts[name]++;
		}
		Console.Write(sb.Length > 0 ? sb.ToString() : "nothing on screen\n");
		Console.WriteLine("clickable: " + (buttons.Count == 0 ? "none" : string.Join(", ", buttons.ConvertAll(b => counts[b] > 1 ? b + " x" + counts[b] : b))));
	}
	#endregion

	#region Show helpers
	static void Render(Transform t, int depth, string prefix, StringBuilder sb)
	{
		GameObject go = t.gameObject;
		if (go.layer == CoveredLayer)
		{
			sb.Append(new string(' ', depth * 2)).Append(prefix).Append(Plain(go.name)).Append(" [covered]\n");
			return;
		}
		List<Transform> shown = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeInHierarchy && HasContent(child)) shown.Add(child);
		}
		string info = Describe(go);
		bool clickable = IsClickable(go) && CameraOn(go);
		if (info.Length == 0 && !clickable)
		{
			if (shown.Count == 0) return;
			if (shown.Count == 1)
			{
				Render(shown[0], depth, prefix + Plain(go.name) + "/", sb);
				return;
			}
		}
		if (clickable && IsDisabled(go)) info = "[disabled]" + (info.Length > 0 ? " " + info : "");
		else if (clickable && NGUITools.Find<UIToggle>(go) == null) info = "[button]" + (info.Length > 0 ? " " + info : "");
		if (clickable && !shown.Exists(HasClickable))
		{
			List<string> texts = new List<string>();
			foreach (Transform child in shown) CollectTexts(child, texts);
			if (texts.Count > 0) info += " " + string.Join(" ", texts);
			shown.Clear();
		}
		sb.Append(new string(' ', depth * 2)).Append(prefix).Append(Plain(go.name));
		if (info.Length > 0) sb.Append(' ').Append(info.Trim());
		sb.Append('\n');
		foreach (Transform child in shown) Render(child, depth + 1, "", sb);
	}

	/// <summary>
	/// What the object's own widgets show: label text, input value, toggle state, popup choice, slider value,
	/// a graph's points (x:y).
	/// </summary>
	static string Describe(GameObject go)
	{
		List<string> parts = new List<string>();
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is UILabel label)
			{
				string text = LabelText(label);
				if (text.Length > 0) parts.Add(text);
			}
			else if (c is UIInput input) parts.Add("input \"" + input.value + "\"");
			else if (c is UIToggle toggle) parts.Insert(0, toggle.value ? "[x]" : "[ ]");
			else if (c is UIPopupList popup) parts.Add("popup \"" + popup.value + "\" of (" + string.Join(" | ", popup.items) + ")");
			else if (c is UIProgressBar bar && !(c is UIScrollBar)) parts.Add("value " + Number(bar.value));
			else if (c is WMG_Series series && series.pointValues.Count > 0) parts.Add("graph " + string.Join(" ", series.pointValues.ConvertAll(p => Number(p.x) + ":" + Number(p.y))));
		}
		return string.Join(" ", parts);
	}

	static string LabelText(UILabel label)
	{
		if (string.IsNullOrEmpty(label.text)) return "";
		string text = Regex.Replace(label.text, @"\[[0-9A-Fa-f]{6}\]|\[-\]", "").Trim().Replace("\r", "").Replace("\n", " | ");
		return text.Length > 0 ? "\"" + text + "\"" : "";
	}

	static void CollectTexts(Transform t, List<string> texts)
	{
		if (!t.gameObject.activeInHierarchy) return;
		string info = Describe(t.gameObject);
		if (info.Length > 0) texts.Add(info);
		for (int i = 0; i < t.childCount; i++) CollectTexts(t.GetChild(i), texts);
	}

	static bool HasContent(Transform t)
	{
		if (Describe(t.gameObject).Length > 0 || IsClickable(t.gameObject)) return true;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeInHierarchy && HasContent(child)) return true;
		}
		return false;
	}

	static bool HasClickable(Transform t)
	{
		if (IsClickable(t.gameObject)) return true;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeInHierarchy && HasClickable(child)) return true;
		}
		return false;
	}
	#endregion

	#region Finding objects
	/// <summary>
	/// Active objects in hierarchy order: the roots in creation order, each followed by its children;
	/// covered overlays left out.
	/// </summary>
	static List<GameObject> ActiveObjects()
	{
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject go in FrameLoop.AllObjects)
		{
			if (go.transform.parent == null) AddActive(go.transform, list);
		}
		return list;
	}

	static void AddActive(Transform t, List<GameObject> list)
	{
		if (!t.gameObject.activeInHierarchy || t.gameObject.layer == CoveredLayer) return;
		list.Add(t.gameObject);
		for (int i = 0; i < t.childCount; i++) AddActive(t.GetChild(i), list);
	}

	/// <summary>
	/// The Nth active object matching the name and accepted, or null after printing why.
	/// </summary>
	static GameObject Find(string name, int n, string what, Predicate<GameObject> accept)
	{
		int found = 0;
		foreach (GameObject go in ActiveObjects())
		{
			if (Matches(go, name) && accept(go) && ++found == n) return go;
		}
		Console.WriteLine(found == 0 ? "no active " + what + " named " + name : name + ": only " + found + " active, asked for number " + n);
		return null;
	}

	static bool Has<T>(GameObject go) where T : Component
	{
		return NGUITools.Find<T>(go) != null;
	}

	static bool Matches(GameObject go, string name)
	{
		if (go.name == name || Plain(go.name) == name) return true;
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c != null && c.GetType().Name == name) return true;
		}
		return false;
	}

	static bool IsClickable(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c != null && HasOnClick(c.GetType()) && !(c is UIButton button && button.onClick.Count == 0)) return true;
		}
		return false;
	}

	static bool HasOnClick(Type type)
	{
		if (!_hasOnClick.TryGetValue(type, out bool has))
		{
			for (Type t = type; t != null && !has; t = t.BaseType)
			{
				has = t.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;
			}
			_hasOnClick[type] = has;
		}
		return has;
	}

	static bool CameraOn(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UICamera cam = NGUITools.Find<UICamera>(t.gameObject);
			if (cam != null) return cam.enabled;
		}
		return true;
	}

	static bool IsDisabled(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			if ((c is UIButton button && !button.isEnabled) || (c is UIImageButton imageButton && !imageButton.isEnabled)) return true;
		}
		return false;
	}

	/// <summary>
	/// Clicks reach the game unless every UI camera has its mouse turned off (or there is none enabled).
	/// </summary>
	static bool MouseOn()
	{
		bool anyCamera = false;
		foreach (GameObject go in ActiveObjects())
		{
			foreach (UICamera cam in go.GetComponents<UICamera>())
			{
				anyCamera = true;
				if (cam.enabled && cam.useMouse) return true;
			}
		}
		return !anyCamera;
	}
	#endregion

	#region Text helpers
	static string Plain(string name)
	{
		return name.EndsWith("(Clone)") ? name.Substring(0, name.Length - 7) : name;
	}

	static string ShortPath(GameObject go)
	{
		Transform parent = go.transform.parent;
		return (parent != null ? Plain(parent.name) + "/" : "") + Plain(go.name);
	}

	static string Number(float value)
	{
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	static string Unquote(string s)
	{
		return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
	}

	/// <summary>
	/// Splits "NAME rest" (or "\"NAME WITH SPACES\" rest"); quotes around the rest are dropped too.
	/// </summary>
	static string FirstWord(string s, out string rest)
	{
		int end = s.StartsWith("\"") ? s.IndexOf('"', 1) : s.IndexOf(' ');
		if (end < 0)
		{
			rest = "";
			return Unquote(s);
		}
		rest = Unquote(s.Substring(end + 1).Trim());
		return s.StartsWith("\"") ? s.Substring(1, end - 1) : s.Substring(0, end);
	}
	#endregion
}
