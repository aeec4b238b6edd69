/// <summary>
/// Lets callers put an employee into, or take one out of, a slot, both by ID.
/// </summary>
public interface AssignmentSlotsOverlay {

    void AssignEmployeeToSlot(int slotID, int employeeID);
    void RemoveEmployeeFromSlot(int slotID, int employeeID);
}
