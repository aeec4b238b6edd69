/*
 * Opens the preferences overlay over the main menu base screen when clicked.
 */
using System;
using Random = UnityEngine.Random;

public class PreferencesButtonER : WidgetEventReceiver
{
    void OnClick()
    {                
        SceneOrchestratorScriptRef.AddPreferencesOverlayToBaseScreen("BaseScreens/MainMenuBaseScreen");
    }
}
