/*
 * Opens the hiring overlay for the main overlay's employee type when the player can hire that type
 * in the current year; otherwise it shows an information popup whose OK handler only closes it.
 */
using UnityEngine;

//--
public class ManagePersMainHireButtonER : WidgetEventReceiver
{
	//-- Public Inspector properties
	public ManagePersonnelMainOverlay ManagePersonnelOverlayRef;

	//----------------------------------------------------------------------
	void OnClick ()
	{
		// Only the type and the current year go into the check, and the result alone decides which
		// overlay opens.
		bool playerCanHireEmployeeType = this.GamePlayerScriptRef.Player.CanHireEmployeeType (this.ManagePersonnelOverlayRef.EmployeeType, this.GameWorldScriptRef.CurrYear);
		if (playerCanHireEmployeeType)
		{
			SceneOrchestratorScriptRef.AddHirePersonnelOverlayToBaseScreen (this.ManagePersonnelOverlayRef.EmployeeType);
		}
		else
		{
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen ("BaseScreens/InGameBaseScreen",
				this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("INFORMATION"),
				this.GameWorldScriptRef.GetCommonGameWorldOrUIString ("CANNOT_RECRUIT_MORE_EMPLOYEES"),
				OnInfoPopupOKButtonClicked, true);
		}
	}

	//----------------------------------------------------------------------
	private void OnInfoPopupOKButtonClicked ()
	{
		this.SceneOrchestratorScriptRef.RemoveTopmostOverlay (false);
	}
}
