/*
 * Asks the user to confirm with a Yes/No popup, then deletes the game selected in the
 * issued-challenges overlay only if Yes is chosen.
 */
using UnityEngine;

public class MPDeleteIssuedChallengeButtonER : WidgetEventReceiver
{
    /*
     ********************************
     *   GENERIC ENGINE VARIABLES   *
     ********************************
     */

    public MPMyIssuedChallengesOverlay MPMyIssuedChallengesOverlay;

    /*
     ********************
     *   PUBLIC ENGINE FUNCTIONS    *
     ********************
     */

    public void OnClick()
    {
        // The popup gets the game world reference and both answer handlers; nothing is deleted
        // until OnYesButtonClicked runs.
        SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen"
                                                                                        , GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION")
                                                                                        , GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRM_DELETE")
                                                                                        , GameWorldScriptRef
                                                                                        , OnYesButtonClicked
                                                                                        , OnNoButtonClicked
                                                                                        , true
                                                                                        , false);
    }

    private void OnYesButtonClicked()
    {
        // The confirmation popup is closed before the delete request starts.
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

        MPMyIssuedChallengesOverlay.DeleteSelectedGame();
    }

    private void OnNoButtonClicked()
    {
        // Declining only closes the popup.
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
