/*
 * Handles a click on one of the museum selection buttons, chosen by ButtonType. HQ and VAB only
 * show an information popup with fixed English text. The astronaut, mission control and SET
 * buttons open the group overlay for their employee type when the player has personnel of that
 * type, and otherwise show a localized information popup. PAO opens the goals list. Every popup
 * receives OnOKButtonClicked, which removes the topmost overlay and so closes the popup.
 */
using UnityEngine;

public class MuseumMainOverlayButtonER : WidgetEventReceiver
{
    public ButtonTypeT ButtonType;

    /// <summary>
    /// Unity stores the selected value by its number, so renumbering these would change what
    /// existing buttons do.
    /// </summary>
    public enum ButtonTypeT
    {
        HQ = 0,
        VAB = 1,
        AstronautCenter = 2,
        MissionControlCenter = 3,
        SETCenter = 4,
        PAO = 5
    }

    void OnClick()
    {
        switch(this.ButtonType)
        {
            case ButtonTypeT.HQ:
                {
                    SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
                        GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
                        "This screen is not available yet, it will be added in a future update.", new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), false);
                }
                break;

            case ButtonTypeT.VAB:
                {
                    SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
                        GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
                        "This screen is not available yet, it will be added in a future update.", new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), false);
                }
                break;

            case ButtonTypeT.AstronautCenter:
                {
                    // A count of zero shows a message instead of opening an empty group screen;
                    // the astronaut message key ends with the agency name, so each agency needs
                    // its own string.
                    if(GamePlayerScriptRef.Player.GetPersonnelCount(PersonnelManager.EmployeeTypeT.ASTRONAUTS) > 0)
                        SceneOrchestratorScriptRef.AddMuseumEmployeeGroupOverlayToBaseScreen(PersonnelManager.EmployeeTypeT.ASTRONAUTS);
                    else
                        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
                            GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
                            GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_ACTIVE_EMPLOYEES_ASTRONAUTS-" + GamePlayerScriptRef.Player.SpaceAgency.ToString()), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), false);
                }
                break;

            case ButtonTypeT.MissionControlCenter:
                {
                    // Same check as for astronauts, but with a single message key for every
                    // agency.
                    if(GamePlayerScriptRef.Player.GetPersonnelCount(PersonnelManager.EmployeeTypeT.MISSIONCONTROL) > 0)
                        SceneOrchestratorScriptRef.AddMuseumEmployeeGroupOverlayToBaseScreen(PersonnelManager.EmployeeTypeT.MISSIONCONTROL);
                    else
                        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
                            GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
                            GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_ACTIVE_EMPLOYEES_MISSION_CONTROL"), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), false);

                }
                break;

            case ButtonTypeT.SETCenter:
                {
                    if(GamePlayerScriptRef.Player.GetPersonnelCount(PersonnelManager.EmployeeTypeT.SET) > 0)
                        SceneOrchestratorScriptRef.AddMuseumEmployeeGroupOverlayToBaseScreen(PersonnelManager.EmployeeTypeT.SET);
                    else
                        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
                            GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
                            GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_ACTIVE_EMPLOYEES_SET_GROUP"), new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked), false);

                }
                break;

            case ButtonTypeT.PAO:
                {
                    // There is no personnel check here; the goals list opens for the player
                    // directly.
                    SceneOrchestratorScriptRef.AddMuseumPAOGoalsListOverlayToBaseScreen(GamePlayerScriptRef.Player);
                }
                break;
        }
    }

    void OnOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
