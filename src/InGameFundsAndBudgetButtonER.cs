/*
 * On click, redirects to the PAO screen, pushing or changing the scene as the linked base screen's
 * setting decides.
 */
using System;
using Random = UnityEngine.Random;

public class InGameFundsAndBudgetButtonER : InGameAccessorButtonER
{
    void OnClick()
    {
        SceneOrchestratorScriptRef.PushOrChangeSceneInGameScreenAndRedirectToPAO(
                                InGameBaseScreen.ScenesAccessedFromAccessorButtonsNeedToBePushedOrChanged());
    }
}
