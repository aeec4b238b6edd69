/*
 * Routes a click to the game setup overlay when authentication has already happened in this
 * session, and otherwise to the multiplayer overlay.
 */
using System;
using Random = UnityEngine.Random;

public class MultiplayerButtonER : WidgetEventReceiver
{
    #region Methods
    #region Event Handling
    void OnClick()
    {
        // The session flag is read on every click, so a later authentication changes where the
        // next click goes.
        if (PBEMManagerScriptRef.AuthenticationAlreadyPerformedOnThisSession)
        {
            SceneOrchestratorScriptRef.AddMPGameSetupOverlayToBaseScreen();
        }
        else
        {
            SceneOrchestratorScriptRef.AddMultiplayerOverlayToBaseScreen();
        }
    }

    private void OnPopUpOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
    #endregion

    #endregion
}
