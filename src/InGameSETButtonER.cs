/*
 * On click, opens the personnel center for SET staff, pushing or changing the scene as the linked
 * base screen's setting decides.
 */
using System;
using Random = UnityEngine.Random;

public class InGameSETButtonER : InGameAccessorButtonER
{
    void OnClick()
    {
        SceneOrchestratorScriptRef.PushOrChangeSceneInGameScreenAndRedirectToPersonnelCenter(
            InGameBaseScreen.ScenesAccessedFromAccessorButtonsNeedToBePushedOrChanged(),
            PersonnelManager.EmployeeTypeT.SET, GameWorldScriptRef, GamePlayerScriptRef.Player);
    }
}
