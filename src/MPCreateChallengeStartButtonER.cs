/*
 * Checks the create-challenge form and then issues the challenge. Three checks run in a fixed
 * order: matching passwords, password length, and whether the game mode and agency go together.
 * The first one to fail shows an information popup, and no challenge is issued. Only when all
 * three pass does the overlay get notified of the click and asked to issue the challenge.
 */
using UnityEngine;

public class MPCreateChallengeStartButtonER : WidgetEventReceiver
{
    /*
     ********************************
     *   GENERIC ENGINE VARIABLES   *
     ********************************
     */

    public MPCreateChallengeOverlay MPCreateChallengeOverlay;

    /*
     ********************
     *   PUBLIC ENGINE FUNCTIONS    *
     ********************
     */

    private void OnClick()
    {
        // Password matching is tested before length, so a pair that doesn't match reports only
        // that, whatever its length.
        if (!MPCreateChallengeOverlay.DoPasswordAndConfirmPasswordFieldsMatch())
        {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen"
                                                                                , GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION")
                                                                                , GameWorldScriptRef.GetCommonGameWorldOrUIString("VALUES_PASSWORD_FIELD_NOT_MATCH")
                                                                                , OnOKButtonClicked
                                                                                , true);
        }
        else if (!MPCreateChallengeOverlay.IsPasswordFieldLengthOK())
        {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen"
                                                                                , GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION")
                                                                                , GameWorldScriptRef.GetCommonGameWorldOrUIString("PASSWORD_LENGTH_WRONG")
                                                                                , OnOKButtonClicked
                                                                                , true);
        }
        else if (!MPCreateChallengeOverlay.IsGameModeAndSpaceAgencySelectionValid())
        {
            // The mode and agency check comes last; its message key names GSA in the cold war mode
            // as the rejected pair.
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen"
                                                                                , GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION")
                                                                                , GameWorldScriptRef.GetCommonGameWorldOrUIString("GSA_NOT_VALID_COLD_WAR_MODE")
                                                                                , OnOKButtonClicked
                                                                                , true);
        }
        else
        {
            // The overlay is told its action button was used before the challenge is issued.
            MPCreateChallengeOverlay.ActionButtonHasBeenClicked();
            MPCreateChallengeOverlay.IssueChallenge();
        }
    }

    private void OnOKButtonClicked()
    {
        // Shared by all three popups; it only closes the popup, leaving the form as it was so it
        // can be corrected.
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
