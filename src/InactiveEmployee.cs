/*
 * Defines records for employees who have left active service and a few small values tracked from
 * season to season. DismissedEmployee, FailedBasicTrainingEmployee and FallenAstronaut each add
 * only an element name and fixed constructor choices to InactiveEmployee, which writes the shared
 * attributes plus a nested Employee element and reads them back. MissionComponentsUnavailable
 * holds a list of component IDs blocked for a number of seasons. It counts down once per
 * UpdateSeasonsRemaining call and clears itself when the count runs out. DisgruntledEmployee and
 * FundsOrPrestigePointsRecord are plain value holders filled by their constructors.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class DisgruntledEmployee
{
    public int GlobalID;
    public PersonnelManager.EmployeeTypeT EmployeeType;
    public int Morale;

    public DisgruntledEmployee(int globalID, PersonnelManager.EmployeeTypeT employeeType, int morale)
    {
        GlobalID = globalID;
        EmployeeType = employeeType;
        Morale = morale;
    }
}

public class DismissedEmployee : InactiveEmployee
{
    /// <summary>
    /// Passes INVALID to the base constructor, which only uses it to create the Employee. GlobalID
    /// stays 1 and the other fields keep their defaults until LoadData fills them.
    /// </summary>
    public DismissedEmployee()
        : base(PersonnelManager.EmployeeTypeT.INVALID)
    {
    }

    public DismissedEmployee(PersonnelManager.EmployeeTypeT employeeType)
        : base(employeeType)
    {
    }

    public DismissedEmployee(int globalID, int yearDismissed, int seasonDismissed, PersonnelManager.EmployeeTypeT employeeType, Employee employee)
        : base(globalID, yearDismissed, seasonDismissed, employeeType, employee, String.Empty)
    {
    }

    /// <summary>
    /// Copies ID, time and type from the source but passes an empty LastAssignmentID. The Employee
    /// is handed to EmployeeFactory in the base constructor rather than stored directly.
    /// </summary>
    public DismissedEmployee(DismissedEmployee dismissedEmployee)
        : base(dismissedEmployee.GlobalID, dismissedEmployee.YearInactive, dismissedEmployee.PeriodInactive, dismissedEmployee.EmployeeType, dismissedEmployee.Employee, String.Empty)
    {
    }

    /// <summary>
    /// Names the element and lets the protected two-argument base method add the attributes and the
    /// child Employee element.
    /// </summary>
    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlNode = (XmlElement)doc.CreateElement("DismissedEmployee");
        SaveData(doc, xmlNode);

        return xmlNode;
    } /* SaveData() */

    public override void LoadData(XmlNode xmlNode)
    {
        base.LoadData(xmlNode);
    } /* LoadData() */
}

public class FailedBasicTrainingEmployee : InactiveEmployee
{
    public FailedBasicTrainingEmployee()
        : base(PersonnelManager.EmployeeTypeT.INVALID)
    {
    }

    public FailedBasicTrainingEmployee(PersonnelManager.EmployeeTypeT employeeType)
        : base(employeeType)
    {
    }

    public FailedBasicTrainingEmployee(int globalID, int yearDismissed, int seasonDismissed, PersonnelManager.EmployeeTypeT employeeType, Employee employee)
        : base(globalID, yearDismissed, seasonDismissed, employeeType, employee, String.Empty)
    {
    }

    /// <summary>
    /// Like the dismissed copy constructor, this drops LastAssignmentID to an empty string.
    /// </summary>
    public FailedBasicTrainingEmployee(FailedBasicTrainingEmployee failedBasicTrainingEmployee)
        : base(failedBasicTrainingEmployee.GlobalID, failedBasicTrainingEmployee.YearInactive, failedBasicTrainingEmployee.PeriodInactive, failedBasicTrainingEmployee.EmployeeType, failedBasicTrainingEmployee.Employee, String.Empty)
    {
    }

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlNode = (XmlElement)doc.CreateElement("FailedBasicTrainingEmployee");

        SaveData(doc, xmlNode);

        return xmlNode;
    } /* SaveData () */

    public override void LoadData(XmlNode xmlNode)
    {
        base.LoadData(xmlNode);
    } /* LoadData() */
}

public class FallenAstronaut : InactiveEmployee
{
    /// <summary>
    /// The type is fixed to ASTRONAUTS here and in the next constructor instead of being taken as a
    /// parameter.
    /// </summary>
    public FallenAstronaut()
        : base(PersonnelManager.EmployeeTypeT.ASTRONAUTS)
    {
    }

    public FallenAstronaut(int globalID, int yearInactive, int periodInactive, Employee employee, string lastAssignmentID)
        : base(globalID, yearInactive, periodInactive, PersonnelManager.EmployeeTypeT.ASTRONAUTS, employee, lastAssignmentID)
    {
    }

    /// <summary>
    /// Unlike the other two subclasses, the copy keeps the source's LastAssignmentID.
    /// </summary>
    public FallenAstronaut(FallenAstronaut fallenAstronaut)
        : base(fallenAstronaut.GlobalID, fallenAstronaut.YearInactive, fallenAstronaut.PeriodInactive, fallenAstronaut.EmployeeType, fallenAstronaut.Employee, fallenAstronaut.LastAssignmentID)
    {
    }

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlNode = (XmlElement)doc.CreateElement("FallenAstronaut");

        SaveData(doc, xmlNode);

        return xmlNode;
    } /* SaveData () */

    public override void LoadData(XmlNode xmlNode)
    {
        base.LoadData(xmlNode);
    } /* LoadData() */
}

public class FundsOrPrestigePointsRecord
{
    public float YearAndSeason;
    public float FundsOrPrestigePoints;

    public FundsOrPrestigePointsRecord(float yearAndSeason, float fundsOrPrestige)
    {
        YearAndSeason = yearAndSeason;
        FundsOrPrestigePoints = fundsOrPrestige;
    }
} /* FundsOrPrestigePointsRecord */

public class InactiveEmployee
{
    /// <summary>
    /// Defaults to 1, so an instance built by the type-only constructor reports that ID until
    /// LoadData overwrites it.
    /// </summary>
    private int _globalID = 1;
    private int _yearInactive;
    private int _periodInactive;
    private PersonnelManager.EmployeeTypeT _employeeType;
    private string _lastAssignmentID;
    private Employee _employee;

    public int GlobalID { get { return _globalID; } }
    public int YearInactive { get { return _yearInactive; } }
    public int PeriodInactive { get { return _periodInactive; } }
    public PersonnelManager.EmployeeTypeT EmployeeType { get { return _employeeType; } }
    public string LastAssignmentID { get { return _lastAssignmentID; } }
    public Employee Employee { get { return _employee; } }

    /// <summary>
    /// Only creates an Employee of the given type. EmployeeType keeps the enum's zero value, and
    /// ID, times and LastAssignmentID keep their defaults, so this path relies on LoadData being
    /// called next.
    /// </summary>
    public InactiveEmployee(PersonnelManager.EmployeeTypeT employeeType)
    {
        _employee = EmployeeFactory.CreateEmployee(employeeType);
    }
    
    public InactiveEmployee(int globalID, int yearInactive, int periodInactive, PersonnelManager.EmployeeTypeT employeeType, Employee employee, string lastAssignmentID)
    {
        _globalID = globalID;
        _yearInactive = yearInactive;
        _periodInactive = periodInactive;
        _employeeType = employeeType;
		// The passed employee goes through EmployeeFactory together with the type rather than
		// being assigned to the field directly.
		_employee = EmployeeFactory.CreateEmployee(employeeType, employee);
        _lastAssignmentID = lastAssignmentID;
    } /* InactiveEmployee() */

    /// <summary>
    /// Called by the subclasses after they create their own named element. LastAssignmentID must be
    /// non-null, since ToString is called on it. The Employee is appended as a child, which
    /// LoadData later finds with SelectSingleNode("Employee").
    /// </summary>
    protected void SaveData(XmlDocument doc, XmlElement inactiveEmployee)
    {
        inactiveEmployee.SetAttribute("GlobalID", _globalID.ToString());
        inactiveEmployee.SetAttribute("YearInactive", YearInactive.ToString());
        inactiveEmployee.SetAttribute("PeriodInactive", PeriodInactive.ToString());
        inactiveEmployee.SetAttribute("EmployeeType", EmployeeType.ToString());
        inactiveEmployee.SetAttribute("LastAssignmentID", LastAssignmentID.ToString());

        inactiveEmployee.AppendChild(_employee.SaveData(doc));
    } /* SaveData () */

    public virtual void LoadData(XmlNode xmlNode)
    {
        _globalID = int.Parse(xmlNode.Attributes["GlobalID"].InnerText);
        // Accepts either YearInactive or YearDismissed here, and PeriodInactive or SeasonDismissed
        // below, so elements written under either naming load into the same fields.
        if ((xmlNode as XmlElement).HasAttribute("YearInactive"))
        {
            _yearInactive = int.Parse(xmlNode.Attributes["YearInactive"].InnerText);
        }
        else
        {
            _yearInactive = int.Parse(xmlNode.Attributes["YearDismissed"].InnerText);
        }

        if ((xmlNode as XmlElement).HasAttribute("PeriodInactive"))
        {
            _periodInactive = int.Parse(xmlNode.Attributes["PeriodInactive"].InnerText);
        }
        else
        {
            _periodInactive = int.Parse(xmlNode.Attributes["SeasonDismissed"].InnerText);
        }

        _employeeType = (PersonnelManager.EmployeeTypeT)Enum.Parse(typeof(PersonnelManager.EmployeeTypeT), xmlNode.Attributes["EmployeeType"].InnerText);
        // A missing LastAssignmentID attribute gives an empty string, not null, which keeps a
        // later SaveData call from failing on ToString.
        _lastAssignmentID = (xmlNode as XmlElement).HasAttribute("LastAssignmentID") ? xmlNode.Attributes["LastAssignmentID"].InnerText : String.Empty;

        // The Employee is created from the just-parsed type only when none exists. An instance
        // from the type-only constructor already has one, so its Employee keeps the type it was
        // built with.
        if (_employee == null)
        {
            _employee = EmployeeFactory.CreateEmployee(_employeeType);
        }

        _employee.LoadData(xmlNode.SelectSingleNode("Employee"));
    } /* LoadData() */
} /* class InactiveEmployee */

public class MissionComponentsUnavailable
{
    private int _numSeasonsUnavailable;
    private List<string> _missionComponentsIDs = new List<string>();

    public int NumSeasonsUnavailable { get { return _numSeasonsUnavailable; } }

    public MissionComponentsUnavailable()
    {

    } /* MissionComponentsUnavailable() */

    /// <summary>
    /// Replaces rather than merges: earlier IDs are cleared, so afterwards the list holds exactly
    /// the given IDs with the new count.
    /// </summary>
    public void SetMissionComponentsIDsAndNumSeasonsUnavailable(List<string> missionComponentsIDs, int numSeasonsUnavailable)
    {
        _missionComponentsIDs.Clear();
        _missionComponentsIDs.AddRange(missionComponentsIDs);
        _numSeasonsUnavailable = numSeasonsUnavailable;
    } /* SetMissionComponentsIDsAndNumSeasonsUnavailable() */

    public bool ContainsMissionComponentID(string missionComponentID)
    {
        // Uses string Equals, an ordinal comparison, so an ID matches only if it is identical,
        // including case.
        return (_missionComponentsIDs.FindIndex(o => o.Equals(missionComponentID))) >= 0;
    } /* ContainsMissionComponentID() */

    public void UpdateSeasonsRemaining()
    {
        // Decrements before testing. With 2 seasons, the first call leaves 1 and the second
        // reaches 0 and resets. A count already at 0 goes to -1 and is reset back to 0 with the
        // list cleared.
        if (--_numSeasonsUnavailable <= 0)
        {
            Reset();
        }
    } /* UpdateSeasonsRemaining() */

    public void Reset()
    {
        _missionComponentsIDs.Clear();
        _numSeasonsUnavailable = 0;
    } /* Reset() */

    public XmlElement SaveData(XmlDocument doc)
    {
        XmlElement xmlNode = (XmlElement)doc.CreateElement("MissionComponentsUnavailable");
        xmlNode.SetAttribute("NumSeasonsUnavailable", _numSeasonsUnavailable.ToString());

        XmlElement missionComponentsIDsNode = (XmlElement)doc.CreateElement("MissionComponentsIDs");
        for (int i = 0; i < _missionComponentsIDs.Count; ++i)
        {
            XmlElement missionComponentNode = (XmlElement)doc.CreateElement("MissionComponentID");
            missionComponentNode.InnerText = _missionComponentsIDs[i].ToString();
            missionComponentsIDsNode.AppendChild(missionComponentNode);
        }
        xmlNode.AppendChild(missionComponentsIDsNode);

        return (xmlNode);
    } /* SaveData() */

    public void LoadData(XmlNode xmlNode)
    {
        // Resetting first keeps IDs from the current state from remaining ahead of the saved ones.
        Reset();

        _numSeasonsUnavailable = int.Parse(xmlNode.Attributes["NumSeasonsUnavailable"].InnerText);

        // Reads the nested MissionComponentsIDs/MissionComponentID elements that SaveData writes,
        // in document order; an empty wrapper yields an empty list.
        XmlNodeList missionComponentsIDsNodeList = xmlNode.SelectNodes("MissionComponentsIDs/MissionComponentID");
        foreach (XmlNode missionComponentNode in missionComponentsIDsNodeList)
        {
            _missionComponentsIDs.Add(missionComponentNode.InnerText);
        }
    } /* LoadData() */
} /* MissionComponentsUnavailable */
