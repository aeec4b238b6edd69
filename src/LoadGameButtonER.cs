using System;
using Random = UnityEngine.Random;

/// <summary>
/// Opens the save/load overlay in load mode from the main menu, with no game in progress.
/// </summary>
public class LoadGameButtonER : WidgetEventReceiver
{
    void OnClick()
    {
        SceneOrchestratorScriptRef.AddLoadGameOverlayToBaseScreen(
            "BaseScreens/MainMenuBaseScreen", SaveLoadGameOverlay.OverlayType.LoadGame, null, GameWorldScriptRef);
    }
}
