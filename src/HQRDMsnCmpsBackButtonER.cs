/*
 * Leaves the RD mission components overlay by opening the mission configurations overlay with the
 * same element kind, category, program and configuration that the RD overlay holds.
 */
using UnityEngine;

public class HQRDMsnCmpsBackButtonER: WidgetEventReceiver
{
	public HQRDMsnCmpsOverlay	HQRDMsnCmpsOverlay;
	
	//----------------------------------------------------------------
    private void OnClick()
	{
		SceneOrchestratorScriptRef.AddHQMsnCnfgsOverlayToBaseScreen(
			HQRDMsnCmpsOverlay.SelectedSolarSystemElementKind,
			HQRDMsnCmpsOverlay.SelectedPgmCtgID,
			HQRDMsnCmpsOverlay.SelectedPgmID,
			HQRDMsnCmpsOverlay.SelectedMsnCnfgID,
			1);
		
		
	} // OnClick()
	
} // End of HQRDMsnCmpsBackButtonER
