/*
 * Handles the cancel mission button for either the mission components overlay or the assignments
 * overlay, whichever field is set. A click opens a yes/no confirmation. Yes deletes the selected
 * scheduled mission and then unwinds the UI, while no only closes the popup.
 */
using UnityEngine;

public class VABCancelMissionButtonER : WidgetEventReceiver
{
    public VABMsnCmpsOverlay VABMsnCmpsOverlay;
    public VABAssignmentsOverlay VABAssignmentsOverlay;

    void OnClick()
    {
        SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
            GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRM_CANCEL_MISSION"), GameWorldScriptRef,
            OnConfirmationPopupYesButtonClicked, OnConfirmationPopupNoButtonClicked, true, false);
    }

    /// <summary>
    /// The mission components overlay wins when both fields are set. With neither set, -1 is
    /// returned.
    /// </summary>
    private int GetSelectedSchedMsnIDFromActiveOverlay()
    {
        int selectedSchedMsnID = -1;

        if (VABMsnCmpsOverlay != null)
        {
            selectedSchedMsnID = VABMsnCmpsOverlay.SelectedSchedMsnID;
        }
        else if (VABAssignmentsOverlay != null)
        {
            selectedSchedMsnID = VABAssignmentsOverlay.SelectedSchedMsnID;
        }

        return selectedSchedMsnID;
    }

    private bool GetMustPopSceneWhenBackButtonIsPressedFromActiveOverlay()
    {
        bool mustPopSceneWhenBackButtonIsPressed = false;

        if (VABMsnCmpsOverlay != null)
        {
            mustPopSceneWhenBackButtonIsPressed = VABMsnCmpsOverlay.MustPopSceneWhenBackButtonIsPressed;
        }
        else if (VABAssignmentsOverlay != null)
        {
            mustPopSceneWhenBackButtonIsPressed = VABAssignmentsOverlay.MustPopSceneWhenBackButtonIsPressed;
        }

        return mustPopSceneWhenBackButtonIsPressed;
    }

    /// <summary>
    /// The first removal closes the confirmation popup. After the deletion, the scene is popped if
    /// the active overlay asks for it. Otherwise one more overlay is removed when the mission
    /// components overlay is set, and two in any other case.
    /// </summary>
    private void OnConfirmationPopupYesButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

        Player player = GamePlayerScriptRef.Player;

        player.DeleteScheduledMission(GetSelectedSchedMsnIDFromActiveOverlay(), true);

        bool mustPopSceneWhenBackButtonIsPressedFromActiveOverlay = GetMustPopSceneWhenBackButtonIsPressedFromActiveOverlay();

        if (mustPopSceneWhenBackButtonIsPressedFromActiveOverlay)
        {
            SceneOrchestratorScriptRef.PopScene(true, true);
        }
        else if (VABMsnCmpsOverlay != null)
        {
            SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        }
        else
        {
            SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
            SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        }
    }

    private void OnConfirmationPopupNoButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
