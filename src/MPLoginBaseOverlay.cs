/*
 * Shared login form for the PBEM server. It sends the login and password for authentication. On a
 * reply it swaps to the game setup overlay, stores or clears the credentials according to the save
 * flag, and keeps the serial number the server returns. Subclasses decide how
 * _saveMPCredentialsInPlayerPrefs is set.
 */
using SimpleJSON;
using UnityEngine;

public class MPLoginBaseOverlay : MPOverlayBase, PBEMObserver
{
	public UIToggle SaveMPCredentialsCheckbox;

	public UIInput LoginValueLabel;

	public UIInput PasswordValueLabel;

	protected bool _saveMPCredentialsInPlayerPrefs;

	public bool SaveMPCredentialsInPlayerPrefs
	{
		get
		{
			return _saveMPCredentialsInPlayerPrefs;
		}
	}

	public string LoginValue
	{
		get
		{
			return LoginValueLabel.value;
		}
		set
		{
			LoginValueLabel.value = value;
		}
	}

	public string PasswordValue
	{
		get
		{
			return PasswordValueLabel.value;
		}
		set
		{
			PasswordValueLabel.value = value;
		}
	}

	public void PerformAuthentication()
	{
		// Empty when no serial number has been stored yet.
		string registeredSerialNumber = PlayerPrefs.GetString("Steam-SerialNumber", string.Empty);
		PBEMManagerScriptRef.PerformAuthentication(registeredSerialNumber, LoginValue, PasswordValue, this, "BaseScreens/MainMenuBaseScreen");
	}

	public void PBEMNotify(string issuedCommand, PBEMManager.NotifyResults notifyResults)
	{
		// Replaces this overlay with the game setup overlay before the reply is parsed.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.AddMPGameSetupOverlayToBaseScreen();
		if (_saveMPCredentialsInPlayerPrefs)
		{
			PlayerPrefs.SetString("PBEM-Login", LoginValue);
			PlayerPrefs.SetString("PBEM-Password", PasswordValue);
		}
		else
		{
			// When not saving, this clears credentials stored by an earlier login.
			PlayerPrefs.SetString("PBEM-Login", string.Empty);
			PlayerPrefs.SetString("PBEM-Password", string.Empty);
		}
		GameWorldScriptRef.PBEMLoginName = LoginValue;
		JSONNode jSONNode = JSONNode.Parse(notifyResults.WWWText);
		// ToString on a JSON string node keeps the quotes, so they are stripped before storing;
		// for example, "\"ABC\"" becomes "ABC".
		string text = jSONNode[0]["SerialNum"].ToString();
		text = text.Replace("\"", string.Empty);
		PlayerPrefs.SetString("Steam-SerialNumber", text);
	}

	public void PBEMNotifyOnWWWErrorPopupOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
	}
}
