/*
 * Gathers the player's combined salary and list of morale values for the main overlay's employee
 * type, then opens the group management overlay with that type and those values.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

//--
public class ManagePersMainManageDeptButtonER : WidgetEventReceiver
{
	//-- Public Inspector properties
	public ManagePersonnelMainOverlay ManagePersonnelOverlayRef;

	//----------------------------------------------------------------------
	void OnClick ()
	{
		Player player = this.GamePlayerScriptRef.Player;
		float currentDepartmentExpenditure = player.GetPersonnelGroupCombinedSalary (ManagePersonnelOverlayRef.EmployeeType);
		List<int> currentDepartmentMoraleValues = player.GetPersonnelGroupMorales (ManagePersonnelOverlayRef.EmployeeType);
		this.SceneOrchestratorScriptRef.AddManagePersonnelGroupOverlayToBaseScreen (ManagePersonnelOverlayRef.EmployeeType, currentDepartmentExpenditure, currentDepartmentMoraleValues);
	}
}
