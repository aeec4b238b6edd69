/*
 * On click, advances the season and then changes scene to the world map.
 */
using UnityEngine;

public class ETInterseasonProceedButtonER : WidgetEventReceiver
{
    private void OnClick()
    {
        GameWorldScriptRef.AdvanceSeasonPostInterseason();
        SceneOrchestratorScriptRef.ChangeSceneWorldMap(1);
    }
}
