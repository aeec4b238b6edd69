/*
 * Info button of the RD overlay. The overlay calls SetValues with the selected component ID on
 * every redraw, and a click shows that component's description in an OK popup whose callback
 * closes it.
 */
using UnityEngine;

public class HQRDMsnCmpsInfoButtonER: WidgetEventReceiver
{
	/// <summary>
	/// Stays null until SetValues runs, so a click before that passes null to the description
	/// lookup.
	/// </summary>
	private string _msnCmpID;
	
	//----------------------------------------------------------------
	public HQRDMsnCmpsInfoButtonER() {} // HQRDMsnCmpsInfoButtonER()
	
	//----------------------------------------------------------------
	private void OnClick()
	{
		SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(
			"BaseScreens/InGameBaseScreen",
			GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			GameWorldScriptRef.MissionComponentsManagerRef.GetMissionComponentDescription(_msnCmpID),
			new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnOKButtonClicked),
			true);
		
	} // OnClick()
	
	//----------------------------------------------------------------
	public void SetValues(string msnCmpID)
	{
		_msnCmpID = msnCmpID;
		
	} // SetValues()
	
	//----------------------------------------------------------------
	private void OnOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
	} // OnOKButtonClicked()
	
} // End of HQRDMsnCmpsInfoButtonER
