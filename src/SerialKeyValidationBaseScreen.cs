/*
 * Startup screen that checks whether the Steam user owns the app, then either moves on to the
 * intro scene or shows a popup whose OK button quits. Initialize creates the Steam manager from
 * its prefab, and the check runs once on the first Update through SteamUser ticket and license
 * calls. Three further validation methods, one date-based and two using the registry and a serial
 * file, record their outcome in _validationPassed and _errorMessage.
 */
using Microsoft.Win32;
using Steamworks;
using UnityEngine;

public class SerialKeyValidationBaseScreen : UIScreenOrOverlay
{
	public GameObject SteamManagerPrefab;

	/// <summary>
	/// Becomes true after a successful serial check; the trial check instead sets it to the result
	/// of its date comparison.
	/// </summary>
	private bool _validationPassed;
	private string _errorMessage;


	public override void Initialize()
	{
		base.Initialize();
		Instantiate(SteamManagerPrefab);
	}

	private void PerformTimeBasedValidation()
	{
		// The error text is set before the check, whatever the result turns out to be.
		_errorMessage = "The trial has expired. Please, request an extension.";

		System.DateTime trialDate = new System.DateTime(2014, 10, 31);

		// Passes only while today is strictly before the fixed cutoff, so on the cutoff day itself
		// it fails.
		_validationPassed = (System.DateTime.Today < trialDate);
	}

	private void PerformSerialKeyValidation()
	{
		_errorMessage = "CRC error. Please reinstall your game.";

		string serialFilepath = string.Empty;

		// On Windows the path is relative to the working directory, and on other non-OSX platforms
		// it sits under Application.dataPath; on OSX it stays empty.
		if (Application.platform == RuntimePlatform.OSXPlayer)
		{
		}
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			serialFilepath = "serialreg.txt";
		}
		else
		{
			serialFilepath = Application.dataPath + "/" + "serialreg.txt";
		}

		// Open key HKLM\SOFTWARE\Torletro\Buzz Dravitor's Space Program Manager
		RegistryKey spaceProgramManagerRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Torletro\\" + "Buzz Dravitor's Space Program Manager");

		// A missing key or a missing "authorized" value both leave _validationPassed unchanged.
		if (spaceProgramManagerRegKey != null)
		{
			string authorizedObject = (string)spaceProgramManagerRegKey.GetValue("authorized");

			if (authorizedObject != null)
			{
				try
				{
					// Parse serial from file.
					IniParser iniParser = new IniParser(serialFilepath);
					string serial = iniParser.GetSetting("SerialNumber", "Serial");

					// Passes only when the file's Serial setting in the SerialNumber section
					// equals the registry value exactly, using a case-sensitive ordinal
					// comparison.
					if (serial.Equals(authorizedObject))
					{
						Debug.Log("Validation passed.");
						GameWorldScriptRef.SerialNumber = serial;
						_validationPassed = true;
					}
					else
					{
						Debug.LogError("Validation failed.");
					}
				}
				catch (System.Exception ex)
				{
					// Any exception from reading or parsing the file ends up here, leaving
					// _validationPassed unchanged.
					System.Console.WriteLine("The serial file could not be read: ");
					System.Console.WriteLine(ex.Message);
				}
			}
		}
	}

	/// <summary>
	/// Follows the same steps as PerformSerialKeyValidation, but marks validation as passed
	/// whenever the key, the value and the file read all succeed, with no comparison of the serial.
	/// </summary>
	private void PassSerialKeyValidationAutomatically()
	{
		_errorMessage = "CRC error. Please reinstall your game.";

		string serialFilepath = string.Empty;

		if (Application.platform == RuntimePlatform.OSXPlayer)
		{
		}
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			serialFilepath = "serialreg.txt";
		}
		else
		{
			serialFilepath = Application.dataPath + "/" + "serialreg.txt";
		}

		// Open key HKLM\SOFTWARE\Torletro\Buzz Dravitor's Space Program Manager
		RegistryKey spaceProgramManagerRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Torletro\\" + "Buzz Dravitor's Space Program Manager");

		if (spaceProgramManagerRegKey != null)
		{
			string authorizedObject = (string)spaceProgramManagerRegKey.GetValue("authorized");

			if (authorizedObject != null)
			{
				try
				{
					// Parse serial from file.
					IniParser iniParser = new IniParser(serialFilepath);
					string serial = iniParser.GetSetting("SerialNumber", "Serial");

					Debug.Log("Validation passed.");
					GameWorldScriptRef.SerialNumber = serial;
					_validationPassed = true;
				}
				catch (System.Exception ex)
				{
					System.Console.WriteLine("The serial file could not be read: ");
					System.Console.WriteLine(ex.Message);
				}
			}
		}
	}

	protected override void Update()
	{
		base.Update();

		// Runs the check on the first frame only, after Initialize has created the Steam manager.
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;

			bool hasLicense = false;

			if (SteamManager.Initialized)
			{
				Debug.Log("SteamManager initialized");
				uint pcbTicket;
				// The 1024-byte buffer receives the ticket, and pcbTicket receives the number of
				// bytes written.
				byte[] Ticket = new byte[1024];

                HAuthTicket ticketret = SteamUser.GetAuthSessionTicket(Ticket, 1024, out pcbTicket);
                Debug.Log("SteamUser.GetAuthSessionTicket(Ticket, 1024, out pcbTicket) - " + ticketret + " -- " + pcbTicket);

				// A license is accepted only when Steam is initialized, a valid ticket of nonzero
				// length is returned and UserHasLicenseForApp reports HasLicense; the
				// BeginAuthSession result is only logged.
				if (ticketret != HAuthTicket.Invalid)
				{
					if (pcbTicket != 0)
					{
						EBeginAuthSessionResult authsessionret = SteamUser.BeginAuthSession(Ticket, (int)pcbTicket, SteamUser.GetSteamID());
						Debug.Log("SteamUser.BeginAuthSession(m_Ticket, " + pcbTicket + ", " + SteamUser.GetSteamID() + ") - " + authsessionret);
						if (SteamUser.UserHasLicenseForApp(SteamUser.GetSteamID(), SteamUtils.GetAppID()) == EUserHasLicenseForAppResult.k_EUserHasLicenseResultHasLicense)
						{
							hasLicense = true;
						}
					}
				}
			}

			if (hasLicense)
			{
				SceneOrchestratorScriptRef.ChangeSceneIntro();
			}
			else
			{
				SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/SerialKeyValidationBaseScreen", "Information", "There's been a problem while attempting to start Buzz Dravitor's Space Program Manager. Please make sure that the Steam client is running and restart the game.", OnOKButtonClicked, true);
			}
		}
	}

	/// <summary>
	/// Closes the popup and then quits; in the editor Application.Quit has no effect.
	/// </summary>
	private void OnOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

		Debug.Log("Quitting");

		Application.Quit();
	}
}
