/*
 * Marks an employee who has resigned, reusing InactiveEmployee's fields and persistence.
 * Construction only passes data to the base. The full constructor records an empty last
 * assignment, while the copy constructor carries the source's LastAssignmentID over. SaveData
 * wraps the base serialization in a ResigningEmployee element, and LoadData defers entirely to the
 * base.
 */
using System.Xml;

public class ResigningEmployee : InactiveEmployee
{
    public ResigningEmployee()
        : base( PersonnelManager.EmployeeTypeT.INVALID )
    {
    }



    public ResigningEmployee( PersonnelManager.EmployeeTypeT employeeType )
        : base( employeeType )
    {
    }



    public ResigningEmployee( int globalID,
                              int yearDismissed, int seasonDismissed,
                              PersonnelManager.EmployeeTypeT employeeType,
                              Employee employee )
        : base( globalID, yearDismissed, seasonDismissed, employeeType, employee, string.Empty )
    {
    }



    public ResigningEmployee( ResigningEmployee resigningEmployee )
        : base( resigningEmployee.GlobalID, resigningEmployee.YearInactive, resigningEmployee.PeriodInactive,
                resigningEmployee.EmployeeType, resigningEmployee.Employee, resigningEmployee.LastAssignmentID )
    {
    }



    public XmlElement SaveData( XmlDocument doc )
    {
        XmlElement xmlElem = doc.CreateElement( "ResigningEmployee" );

        SaveData( doc, xmlElem );

        return xmlElem;
    }



    public override void LoadData( System.Xml.XmlNode xmlNode )
    {
        base.LoadData( xmlNode );
    }
}
