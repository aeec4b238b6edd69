/*
 * On click, opens the personnel center for mission control staff, pushing or changing the scene as
 * the linked base screen's setting decides.
 */
using System;
using Random = UnityEngine.Random;

public class InGameFlightControllersButtonER : InGameAccessorButtonER
{
    void OnClick()
    {
        SceneOrchestratorScriptRef.PushOrChangeSceneInGameScreenAndRedirectToPersonnelCenter(
            InGameBaseScreen.ScenesAccessedFromAccessorButtonsNeedToBePushedOrChanged(),
            PersonnelManager.EmployeeTypeT.MISSIONCONTROL , GameWorldScriptRef, GamePlayerScriptRef.Player);
    }
}
