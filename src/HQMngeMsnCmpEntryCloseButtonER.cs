/*
 * Handles the close button on a rocket row. It asks for a yes/no confirmation. On yes, it closes
 * the player's rocket program for the row's mission component, dismisses the popup and refreshes
 * whichever list overlay owns the row.
 */
using UnityEngine;

public class HQMngeMsnCmpEntryCloseButtonER : WidgetEventReceiver
{
    public HQMngeMsnCmpEntry HQMngeMsnCmpEntry;
    private void OnClick()
    {
        SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("CLOSE_ROCKET_PROGRAM"), GameWorldScriptRef, new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnCloseRocketProgramYesButtonClicked), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnCloseRocketProgramNoButtonClicked), true, false);
    }

    private void OnCloseRocketProgramYesButtonClicked()
    {
        // The program is closed before the list is refreshed, so the rebuilt list reflects the
        // closure.
        GamePlayerScriptRef.Player.CloseRocketProgram(HQMngeMsnCmpEntry.MissionComponentID);
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
        // The entry belongs to one of the two rocket lists; the other list overlay is null.
        if (HQMngeMsnCmpEntry.HQOpnRckPgmMngeMsnCmpListOverlay != null)
        {
            HQMngeMsnCmpEntry.HQOpnRckPgmMngeMsnCmpListOverlay.ForceRefreshScreen();
        }
        else if (HQMngeMsnCmpEntry.HQMsnCnfgsRocketListOverlay != null)
        {
            HQMngeMsnCmpEntry.HQMsnCnfgsRocketListOverlay.ForceRefreshScreen();
        }
    }

    private void OnCloseRocketProgramNoButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }
}
