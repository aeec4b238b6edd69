using System;

public class MPEnterChallengePasswordOverlay : MPOverlayBase, PBEMObserver
{
	public UIInput PasswordField;
	
	private MPJoinChallengeOverlay _mpJoinChallengeOverlay;
	private int _challengeID;
	
	private string PasswordFieldValue {
		get {
			return PasswordField.value;
		}
	}
	
	#region Public Methods
	
	public void SetValues(MPJoinChallengeOverlay mpJoinChallengeOverlay, int challengeID)
	{
		_mpJoinChallengeOverlay = mpJoinChallengeOverlay;
		_challengeID = challengeID;
	}
	
	public void CheckPassword()
	{
		ActionButtonHasBeenClicked();
		
		PBEMManagerScriptRef.CheckChallengePassword(_challengeID.ToString(), PasswordFieldValue, this, "BaseScreens/MainMenuBaseScreen");
	}
	
	public void PBEMNotify(string issuedCommand, PBEMManager.NotifyResults notifyResults)
	{
		if (issuedCommand.Equals("check_challenge_password"))
		{
			// RemoveTopmostOverlay destroys this overlay, but the join overlay reference stays
			// usable because it is held in a local.
			MPJoinChallengeOverlay exitedScreen = _mpJoinChallengeOverlay;	// Memorize instance, as the call to RemoveTopmostOverlay() will destroy it
			
			// REMOVE this overlay first before calling SelectSpaceAgencyAndAcceptChallenge(), to make sure the parent's data is still valid when we reach there
			SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
			
			// The password is read again after the overlay was removed, and the join overlay is
			// relied on to revalidate it when accepting.
			exitedScreen.SelectSpaceAgencyAndAcceptChallenge(PasswordFieldValue);
		}
	}
	
	public void PBEMNotifyOnWWWErrorPopupOKButtonClicked()
	{
		// First remove the popup
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		// Then remove the enter password overlay
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	
	#endregion
}
