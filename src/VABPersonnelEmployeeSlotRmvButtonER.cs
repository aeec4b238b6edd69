/*
 * Forwards a remove click to the slot's layout overlay with the slot's ID and current employee ID.
 * The layout rejects IDs of 0 or below.
 */
using UnityEngine;

public class VABPersonnelEmployeeSlotRmvButtonER : WidgetEventReceiver
{
    public VABPersonnelEmployeeSlot VABPersonnelEmployeeSlotRef;

    void OnClick()
    {
        Debug.Log("Removing SET employee ID " + VABPersonnelEmployeeSlotRef.EmployeeID + " from slot " + VABPersonnelEmployeeSlotRef.SlotID + ".");

        VABPersonnelEmployeeSlotRef.VABAssignmentsLayoutOverlayScriptRef.RemoveEmployeeFromSlot(VABPersonnelEmployeeSlotRef.SlotID, VABPersonnelEmployeeSlotRef.EmployeeID);
    }
}
