/*
 * Opens the multiplayer user registration overlay when the widget is clicked.
 */
using System;
using Random = UnityEngine.Random;

public class RegisterButtonER : WidgetEventReceiver
{
    void OnClick()
    {

        SceneOrchestratorScriptRef.AddMPRegisterUserOverlayToBaseScreen();
    }

}
