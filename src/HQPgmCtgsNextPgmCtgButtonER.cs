/*
 * Moves the program categories overlay to its next category when this button is clicked.
 */
using UnityEngine;

public class HQPgmCtgsNextPgmCtgButtonER : WidgetEventReceiver
{
    public HQPgmCtgsOverlay HQPgmCtgsOverlayGameLogicScriptRef;
    private void OnClick()
    {
        HQPgmCtgsOverlayGameLogicScriptRef.SelectNextPgmCtg();
    }
}
