/*
 * Marks an employee who has retired, reusing InactiveEmployee's fields and persistence.
 * Construction only passes data to the base. The full constructor records an empty last
 * assignment, while the copy constructor keeps the source's LastAssignmentID. SaveData wraps the
 * base serialization in a RetiringEmployee element, and LoadData defers entirely to the base.
 */
using System.Xml;

public class RetiringEmployee : InactiveEmployee
{
    public RetiringEmployee()
        : base( PersonnelManager.EmployeeTypeT.INVALID )
    {
    }



    public RetiringEmployee( PersonnelManager.EmployeeTypeT employeeType )
        : base( employeeType )
    {
    }



    public RetiringEmployee( int globalID,
                             int yearDismissed, int seasonDismissed,
                             PersonnelManager.EmployeeTypeT employeeType,
                             Employee employee )
        : base( globalID, yearDismissed, seasonDismissed, employeeType, employee, string.Empty )
    {
    }



    public RetiringEmployee( RetiringEmployee retiringEmployee )
        : base( retiringEmployee.GlobalID, retiringEmployee.YearInactive, retiringEmployee.PeriodInactive,
                retiringEmployee.EmployeeType, retiringEmployee.Employee, retiringEmployee.LastAssignmentID )
    {
    }



    public XmlElement SaveData( XmlDocument doc )
    {
        XmlElement xmlElem = doc.CreateElement( "RetiringEmployee" );

        SaveData( doc, xmlElem );

        return xmlElem;
    }



    public override void LoadData( System.Xml.XmlNode xmlNode )
    {
        base.LoadData( xmlNode );
    }
}
