/// <summary>
/// Pairs an Employee with a status that is either Active or one of four ways of having left, and
/// classifies those statuses; IsInactiveEmployeeType is true for Dismissed, Resigning, Retiring and
/// Fallen, so Active is the only named status it reports as false.
/// </summary>
public class ActiveOrInactiveEmployee
{
    public enum ActiveOrInactiveEmployeeT
    {
        Active,
        Dismissed,
        Resigning,
        Retiring,
        Fallen
    }

    public ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT ActiveOrInactiveEmployeeType;

    public Employee Employee;

    public ActiveOrInactiveEmployee(ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT activeOrInactiveEmployeeType, Employee employee)
    {
        this.ActiveOrInactiveEmployeeType = activeOrInactiveEmployeeType;
        this.Employee = employee;
    }

    public static bool IsInactiveEmployeeType(ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT activeOrInactiveEmployeeType)
    {
        // Any value other than these four returns false, including an integer cast to the enum
        // that names no member.
        return activeOrInactiveEmployeeType == ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT.Dismissed || activeOrInactiveEmployeeType == ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT.Resigning || activeOrInactiveEmployeeType == ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT.Retiring || activeOrInactiveEmployeeType == ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT.Fallen;
    }
}
