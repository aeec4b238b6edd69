// Stands in for the NGUI widget library: the controls a player clicks or fills in (input fields,
// toggles, popup lists, buttons, sliders and scroll bars).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}

/// <summary>
/// A checkbox or, with a nonzero group, a radio button. It takes its first state from startsActive
/// in Start (firing onChange, as NGUI does); a click flips it, but a grouped toggle that is on stays on.
/// Where the inspector would have wired onChange, here an empty onChange list sends OnChange to the
/// components on the toggle's own object; OnActivate(bool), or the legacy functionName, is sent there on every change.
/// </summary>
public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public string functionName = "OnActivate";

	public int group = 0;
	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) Set(value);
		}
	}

	public bool isChecked
	{
		get { return value; }
		set { this.value = value; }
	}

	void Start()
	{
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;

		if (group != 0 && state)
		{
			List<UIToggle> others = new List<UIToggle>();
			foreach (GameObject go in FrameLoop.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (UIToggle t in go.GetComponents<UIToggle>())
				{
					if (t != this && t.group == group && t.enabled) others.Add(t);
				}
			}
			foreach (UIToggle t in others) t.Set(false);
		}

		mIsActive = state;

		if (current == null)
		{
			current = this;
			if (onChange.Count > 0) EventDelegate.Execute(onChange);
			else gameObject.SendMessage("OnChange", null, SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
			current = null;
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;

	/// <summary>
	/// Setting another item fires onChange with current set to this list.
	/// </summary>
	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (value == null) return;
			UIPopupList old = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = old;
		}
	}
}

/// <summary>
/// A disabled button has its collider off in NGUI, so it gets no clicks: UICommands refuses them.
/// A click runs onClick (the prefab's `onClick=Method`).
/// </summary>
public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIImageButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;

	/// <summary>
	/// Kept between 0 and 1; a change fires onChange.
	/// </summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float val = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (mValue == val) return;
			mValue = val;
			EventDelegate.Execute(onChange);
		}
	}

	/// <summary>
	/// As NGUI does, the bar tells its listeners its starting value once.
	/// </summary>
	void Start()
	{
		EventDelegate.Execute(onChange);
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
	public float scrollValue
	{
		get { return value; }
		set { this.value = value; }
	}
}
