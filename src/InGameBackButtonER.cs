/*
 * Pops the current scene on the first click only; the flag makes later clicks on this instance do
 * nothing, so one button cannot pop twice.
 */
using System;
using Random = UnityEngine.Random;

public class InGameBackButtonER : WidgetEventReceiver
{
    #region Variables

    private bool _hasBeenClicked;

    #endregion

    #region Methods

    private void OnClick()
    {
        if (!_hasBeenClicked)
        {
            _hasBeenClicked = true;
            SceneOrchestratorScriptRef.PopScene(true, true);
        }
    }

    #endregion
}
