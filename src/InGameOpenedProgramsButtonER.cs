/*
 * On click, redirects to headquarters, pushing or changing the scene as the linked base screen
 * decides.
 */
using System;
using Random = UnityEngine.Random;

public class InGameOpenedProgramsButtonER : InGameAccessorButtonER
{
    void OnClick()
    {
        SceneOrchestratorScriptRef.PushOrChangeSceneInGameScreenAndRedirectToHeadquarters(
            InGameBaseScreen.ScenesAccessedFromAccessorButtonsNeedToBePushedOrChanged());
    }
}
