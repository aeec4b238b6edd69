/*
 * Forwards a click to the linked RD overlay, which moves the selection to the next mission
 * component and wraps to the first.
 */
using UnityEngine;

public class HQRDMsnCmpsNextMsnCmpButtonER: WidgetEventReceiver
{
	public HQRDMsnCmpsOverlay	HQRDMsnCmpsOverlayScriptRef;
	
	//----------------------------------------------------------------
    private void OnClick()
    {
		HQRDMsnCmpsOverlayScriptRef.SelectNextMsnCmp();
		
	} // OnClick()
	
} // End of HQRDMsnCmpsNextMsnCmpButtonER
