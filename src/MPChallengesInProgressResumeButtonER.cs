/*
 * Resumes the challenge selected in the in-progress overlay, or shows an information popup
 * explaining why it can't. A finished game is refused first. Otherwise the row's next-player label
 * is compared with the login name to decide whose turn it is. Both popups close through the same
 * OK handler.
 */
using UnityEngine;

public class MPChallengesInProgressResumeButtonER : WidgetEventReceiver
{
    /*
     ********************************
     *   GENERIC ENGINE VARIABLES   *
     ********************************
     */

    public MPChallengesInProgressOverlay MPChallengesInProgressOverlay;

    /*
     ********************
     *   PUBLIC ENGINE FUNCTIONS    *
     ********************
     */
    private void OnClick()
    {
        // Reads the selection without a null check, so the action button is expected to be enabled
        // only while a row is selected.
        MPChallengesInProgressEntry selectedEntry = MPChallengesInProgressOverlay.SelectedMPChallengesInProgressEntry;

        // GameOver is checked first, so a finished game is refused even when the label names the
        // current user.
        if (selectedEntry.GameOver)
        {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen"
                                                                                , GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION")
                                                                                , GameWorldScriptRef.GetCommonGameWorldOrUIString("MP_SELECTED_GAME_HAS_ENDED")
                                                                                , OnNotCurrentPlayerTurnOKButtonClicked
                                                                                , true);
        }
        else if (selectedEntry.NextTurnPlayerLabel.text.ToLower().Equals(GameWorldScriptRef.PBEMLoginName.ToLower()))
        {
            // Reached when the displayed next-turn name matches the login name, ignoring case;
            // e.g. "PlayerOne" matches "playerone".
            ResumeSelectedChallenge();

        }
        else
        {
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen"
                                                                                , GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION")
                                                                                , GameWorldScriptRef.GetCommonGameWorldOrUIString("MP_NOT_YOUR_TURN_YET")
                                                                                , OnNotCurrentPlayerTurnOKButtonClicked
                                                                                , true);
        }
    }

    private void OnMessageFromOtherPlayerOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

        ResumeSelectedChallenge();
    }

    private void ResumeSelectedChallenge()
    {
        // The overlay is told its action button was used before the resume request is made.
        MPChallengesInProgressOverlay.ActionButtonHasBeenClicked();

        MPChallengesInProgressOverlay.ResumeSelectedChallenge();
    }

    private void OnNotCurrentPlayerTurnOKButtonClicked()
    {
        // Closes the information popup for both the game-over and the not-your-turn cases.
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
