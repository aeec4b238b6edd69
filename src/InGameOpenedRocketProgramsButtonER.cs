/*
 * On click, redirects to the VAB screen, pushing or changing the scene as the linked base screen's
 * setting decides.
 */
using System;
using Random = UnityEngine.Random;

public class InGameOpenedRocketProgramsButtonER : InGameAccessorButtonER
{
    void OnClick()
    {
        SceneOrchestratorScriptRef.PushOrChangeSceneInGameScreenAndRedirectToVAB(
                                InGameBaseScreen.ScenesAccessedFromAccessorButtonsNeedToBePushedOrChanged());
    }
}
