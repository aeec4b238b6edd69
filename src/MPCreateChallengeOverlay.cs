/*
 * Collects the settings for a new multiplayer challenge (mode, space agency, password, comments),
 * offers checks on them, and issues it. IssueChallenge first saves the initial multiplayer file,
 * then sends its stream with the settings to PBEMManager. The reply arrives in PBEMNotify, which
 * shows a result popup and, on success, also closes this overlay when that popup is dismissed.
 */
using System;
using System.IO;
using UnityEngine;

public class MPCreateChallengeOverlay : MPOverlayBase, PBEMObserver
{
	public UIButton GSAButton;
	
	private MPGameModeT _MPGameMode;
	private SpaceAgencyT _spaceAgency;
	public UIInput ChallengePasswordValueLabel;
	public UIInput ChallengeConfirmPasswordValueLabel;
	public UIInput GameCommentsValueLabel;
	
	private bool _issueChallengeSuccessful;
	
	public MPGameModeT MPGameMode {
		get {
			return _MPGameMode;
		}
		set {
			_MPGameMode = value;
			
			// The GSA button is enabled only in Freeform mode.
			GSAButton.isEnabled = (_MPGameMode == MPGameModeT.Freeform);
		}
	}
	
	public SpaceAgencyT SpaceAgency {
		get {
			return _spaceAgency;
		}
		set {
			_spaceAgency = value;
		}
	}

	public string GameNameValue {
		get {
			// E.g. mode ColdWar, agency Soviet and login "bob" give "ColdWar created by bob
			// (Soviet)".
			string gameName = this.MPGameMode.ToString() + " created by " + GameWorldScriptRef.PBEMLoginName + " (" + this.SpaceAgency.ToString() + ")";
			return gameName;
		}
	}

	public string ChallengePasswordValue {
		get {
			return ChallengePasswordValueLabel.value;
		}
	}

	public string ChallengeConfirmPasswordValue {
		get {
			return ChallengeConfirmPasswordValueLabel.value;
		}
	}

	public string GameCommentsValue {
		get {
			return GameCommentsValueLabel.value;
		}
	}
	
	#region Public Methods
	
	public override void Initialize()
	{
		base.Initialize();
	}
	
	protected override void Update()
	{
		// Call base.Update() first to perform the screen transition animation
		base.Update();
		
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
		}
	}
	
	public void IssueChallenge()
	{
		FileStream initialMultiplayerFileStream = GameWorldScriptRef.SaveInitialMultiplayerFile(GameNameValue, this.MPGameMode.ToString(), GameCommentsValue, GameWorldScriptRef.PBEMLoginName, this.SpaceAgency.ToString());
		PBEMManagerScriptRef.IssueChallenge(initialMultiplayerFileStream, GameNameValue, this.MPGameMode.ToString(), this.SpaceAgency, ChallengePasswordValue, GameCommentsValue, this, "BaseScreens/MainMenuBaseScreen");
	}
	
	public void PBEMNotify(string issuedCommand, PBEMManager.NotifyResults notifyResults)
	{
		Debug.Log("Issue challenge results error: " + notifyResults.WWWError);
		Debug.Log("Issue challenge results text: " + notifyResults.WWWText);
		
		string popupText = string.Empty;
		// An error code of 0 means success; the flag is kept so the popup's OK handler knows
		// whether to close this overlay too.
		_issueChallengeSuccessful = (notifyResults.LastErrorCode == 0);
		if (_issueChallengeSuccessful)
		{
			popupText = GameWorldScriptRef.GetCommonGameWorldOrUIString("MP_CHALLENGE_SUCCESSFULLY_CREATED");
		}
		else
		{
			popupText = notifyResults.LastErrorCodeString;
		}
		
		SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
			GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			popupText,
			OnPBEMNotifyPopupOKButtonClicked);
	}
	
	// Turn off the wait screen and dismiss these screens
	private void OnPBEMNotifyPopupOKButtonClicked()
	{
		// First remove the popup
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		// Then remove this overlay, and the MPChallengeListOverlay if challenge has been successfully made
		if (_issueChallengeSuccessful)
		{
			SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		}
	}
	
	public void PBEMNotifyOnWWWErrorPopupOKButtonClicked()
	{
		// First remove the popup
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	
	#endregion
	
	#region Local Methods
	
	public bool DoPasswordAndConfirmPasswordFieldsMatch()
	{
		// Exact, case-sensitive comparison of the two fields.
		return ChallengePasswordValue.Equals(ChallengeConfirmPasswordValue);
	}
	
	public bool IsPasswordFieldLengthOK()
	{
		// An empty password or one of 4 to 16 characters inclusive passes: lengths 0, 4 and 16
		// pass, 3 and 17 fail.
		if ((ChallengePasswordValue.Length == 0)
			|| ((ChallengePasswordValue.Length >= 4)
			&& (ChallengePasswordValue.Length <= 16)))
			return true;
		else
			return false;
	}
	
	public bool IsGameModeAndSpaceAgencySelectionValid()
	{
		// Only the ColdWar with GSA pairing is rejected; every other combination passes.
		if (this.MPGameMode == MPGameModeT.ColdWar
			&& this.SpaceAgency == SpaceAgencyT.GSA)
			return false;
		else
			return true;
	}

	#endregion
}
