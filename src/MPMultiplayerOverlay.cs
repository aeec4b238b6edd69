/*
 * Entry point of multiplayer. Initialize starts a serial exchange with the PBEM server, and
 * PBEMNotify only stores the reply. Update handles the stored reply once, when more than 1.5
 * seconds have passed since the first frame and its error code is zero. Handling compares the
 * client version with the server's version, then opens the registered login or asks whether the
 * player has an account. After a non-zero return code, code 5 opens the unregistered-serial login.
 */
using SimpleJSON;
using UnityEngine;

public class MPMultiplayerOverlay : MPOverlayBase, PBEMObserver
{
	/// <summary>
	/// Latest server reply, null until the server answers.
	/// </summary>
	private PBEMManager.NotifyResults _pbemManagerNotifyResults;

	/// <summary>
	/// Ensures ProcessReplyFromServer runs only once.
	/// </summary>
	private bool _serialExchangeFromServerHasBeenProcessed;

	public override void Initialize()
	{
		base.Initialize();
		PBEMManagerScriptRef.PerformSerialExchange(GameWorldScriptRef.SerialNumber, this, "BaseScreens/MainMenuBaseScreen", GameWorldScriptRef);
	}

	protected override void Update()
	{
		base.Update();
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
		}
		else if (Time.time - _firstUpdateRanTime > 1.5f && _pbemManagerNotifyResults != null && !_serialExchangeFromServerHasBeenProcessed && _pbemManagerNotifyResults.LastErrorCode == 0)
		{
			// A reply arriving 0.4 s after the first frame is handled only after more than 1.5 s
			// have passed.
			ProcessReplyFromServer();
		}
	}

	private void ProcessReplyFromServer()
	{
		JSONNode jSONNode = JSONNode.Parse(_pbemManagerNotifyResults.WWWText);
		string serverClientVersion = jSONNode["clientVersion"].ToString();
		string text2 = jSONNode["ErrorCode"].ToString();
		serverClientVersion = serverClientVersion.Replace("\"", string.Empty);
		// When the local version is lower than the server's, a popup is shown whose OK button
		// closes two overlays.
		if (!SPMConstants.IsVersionNumberAEqualOrGreaterThanVersionNumberB(SPMConstants.VersionNumber, serverClientVersion))
		{
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("YOUR_CLIENT_VERSION") + " (" + SPMConstants.VersionNumber + ") " + GameWorldScriptRef.GetCommonGameWorldOrUIString("VERSION_DOES_NOT_MATCH_PBEM_SERVER") + " (" + serverClientVersion + ").\n" + GameWorldScriptRef.GetCommonGameWorldOrUIString("PLEASE_UPGRADE"), OnOutdatedClientOKButtonClicked, false);
		}
		else
		{
			// The version is acceptable, so the topmost overlay is removed before the next step is
			// shown.
			SceneOrchestratorScriptRef.RemoveTopmostOverlay();
			string text3 = PlayerPrefs.GetString("Steam-SerialNumber", string.Empty);
			// With no stored serial number, the player is asked whether an account already exists.
			if (text3.Equals(string.Empty))
			{
				SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), "Do you already have a Torletro account?", GameWorldScriptRef, OnHaveTorletroAccountYesButtonClicked, OnHaveTorletroAccountNoButtonClicked, true, false);
			}
			else
			{
				SceneOrchestratorScriptRef.AddMPLoginRegisteredSerialOverlayToBaseScreen();
			}
		}
		// Set in both branches, so an outdated client is not shown the popup again.
		_serialExchangeFromServerHasBeenProcessed = true;
	}

	private void OnOutdatedClientOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
	}

	private void OnHaveTorletroAccountYesButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.AddMPLoginRegisteredSerialOverlayToBaseScreen();
	}

	private void OnHaveTorletroAccountNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.AddMPLoginUnregisteredSerialOverlayToBaseScreen();
	}

	public void PBEMNotify(string issuedCommand, PBEMManager.NotifyResults notifyResults)
	{
		_pbemManagerNotifyResults = notifyResults;
	}

	public void PBEMNotifyOnWWWErrorPopupOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
	}

	public override void PBEMNotifyOnWWWOKReturnCodeNonZero()
	{
		base.PBEMNotifyOnWWWOKReturnCodeNonZero();
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		// Only code 5 has a follow-up; other codes just close the overlay after the base handling.
		switch (_notifyResultsForReturnCodeNonZero.LastErrorCode)
		{
		case 5:
			SceneOrchestratorScriptRef.AddMPLoginUnregisteredSerialOverlayToBaseScreen();
			break;
		}
	}
}
