/*
 * On click, opens the personnel center for astronauts, pushing or changing the scene as the linked
 * base screen's setting decides.
 */
using System;
using Random = UnityEngine.Random;

public class InGameAstronautsButtonER : InGameAccessorButtonER
{
    void OnClick()
    {
        SceneOrchestratorScriptRef.PushOrChangeSceneInGameScreenAndRedirectToPersonnelCenter(
            InGameBaseScreen.ScenesAccessedFromAccessorButtonsNeedToBePushedOrChanged(),
            PersonnelManager.EmployeeTypeT.ASTRONAUTS, GameWorldScriptRef, GamePlayerScriptRef.Player);
    }
}
