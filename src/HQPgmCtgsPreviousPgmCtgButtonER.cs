/*
 * Receiver for the previous-category button: a click asks the linked HQPgmCtgsOverlay to step back
 * one category, wrapping from the first category to the last.
 */
using UnityEngine;

public class HQPgmCtgsPreviousPgmCtgButtonER : WidgetEventReceiver
{
    public HQPgmCtgsOverlay HQPgmCtgsOverlayGameLogicScriptRef;

	private void OnClick()
	{
        HQPgmCtgsOverlayGameLogicScriptRef.SelectPreviousPgmCtgID();
	}
}
