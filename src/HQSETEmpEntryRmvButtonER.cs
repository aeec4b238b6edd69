/*
 * Remove button on a filled SET slot: a click reads the slot's ID and employee ID and asks the
 * slot's AssignmentSlotsOverlay to remove that employee from that slot.
 */
using UnityEngine;

public class HQSETEmpEntryRmvButtonER: WidgetEventReceiver
{
	public HQRDMsnCmpsSETSlot	HQRDMsnCmpsSETSlotScriptRef;
	
	//----------------------------------------------------------------
    private void OnClick()
    {
		Debug.Log("Removing SET employee ID " + HQRDMsnCmpsSETSlotScriptRef.SETEmployeeID +
			" from slot " + HQRDMsnCmpsSETSlotScriptRef.SlotID + ".");
		
		HQRDMsnCmpsSETSlotScriptRef.AssignmentSlotsOverlay.RemoveEmployeeFromSlot(
			HQRDMsnCmpsSETSlotScriptRef.SlotID,
			HQRDMsnCmpsSETSlotScriptRef.SETEmployeeID);
		
	} // OnClick()
	
} // End of HQSETEmpEntryRmvButtonER
