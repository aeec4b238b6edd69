/*
 * Forwards a click to the linked RD overlay, which moves the selection to the previous component
 * and wraps to the last.
 */
using UnityEngine;

public class HQRDMsnCmpsPreviousMsnCmpButtonER: WidgetEventReceiver
{
	public HQRDMsnCmpsOverlay	HQRDMsnCmpsOverlayScriptRef;
	
	//----------------------------------------------------------------
    private void OnClick()
    {
		HQRDMsnCmpsOverlayScriptRef.SelectPreviousMsnCmp();
		
	} // OnClick()
	
} // End of HQRDMsnCmpsPreviousMsnCmpButtonER
