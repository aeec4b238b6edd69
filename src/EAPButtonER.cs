/*
 * Confirms with a yes/no popup before opening an external web page in the system browser. Both
 * answers first remove the popup, and only the yes handler opens the page.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class EAPButtonER : WidgetEventReceiver
{
    void OnClick()
    {
        // The popup text asks about accessing the web page, and the two private handlers below
        // become its yes and no callbacks.
        SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen(
                                   "BaseScreens/InGameBaseScreen",
                                   GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
                                   GameWorldScriptRef.GetCommonGameWorldOrUIString("ACCESS_SPM_WEBPAGE"),
                                   GameWorldScriptRef, OnReportBugYesButtonClicked, OnReportBugNoButtonClicked, true);
    }

    private void OnReportBugYesButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
        // Runs after the popup is removed, so no confirmation is left on screen when the browser
        // opens.
        Application.OpenURL("http://www.publisher.example/games/SPM_Pc");
    }

    private void OnReportBugNoButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
