/*
 * Fills one museum personnel row: the shared base entry fields plus salary and morale ranges, the
 * advanced-training count and the seasons available. SetValues hands the common arguments to the
 * base class, then SetValuesCommon stores the employee, the owning overlay, the full global-ID
 * list and the row index, which the read-only properties expose afterward. Initialize must follow
 * SetValues, because it reads the stored employee to look up its active or inactive status and
 * then loads the group and status icons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EmployeeEntryMuseum : EmployeeEntry
{
    public GameObject DetailsButtonGO;
    public UILabel SalaryRangeValueLabel;
    public UILabel MoraleRangeValueLabel;
    public UILabel NumberOfTimesSentToAdvancedTrainingValueLabel;
    public UILabel NumberOfSeasonsAvailableValueLabel;
    public UITexture EmployeeGroupIcon;
    public UITexture EmployeeStatusIcon;
    /// <summary>
    /// Null until SetValues runs; while it stays null, Initialize sets no icons.
    /// </summary>
    Employee _employee = null;
    MuseumEmployeeListOverlay _museumEmployeeListOverlay = null;
    List<int> _listOfGlobalIDs = null;
    int _indexForThisEntry = 0;

    public MuseumEmployeeListOverlay MuseumEmployeeListOverlay
    {
        get
        {
            return _museumEmployeeListOverlay;
        }
    }

    public List<int> ListOfGlobalIDs
    {
        get
        {
            return _listOfGlobalIDs;
        }
    }

    public int IndexForThisEntry
    {
        get
        {
            return _indexForThisEntry;
        }
    }

    public void SetValues(AssetsProvider assetsProvider, Player player, GameWorld gameWorld, PersonnelManager personnelManager, PersonnelManager.EmployeeTypeT employeeType, Employee employee, MuseumEmployeeListOverlay museumEmployeeListOverlay, int highlightedSkillIndex, List<int> listOfGlobalIDs, int indexForThisEntry, bool setDetailsButtonActive)
    {
        // The base call always gets null and true in the same two places; museum-only data then
        // goes through SetValuesCommon.
        base.SetValues(assetsProvider, player, gameWorld, personnelManager, employeeType, employee, null, highlightedSkillIndex, true);
        SetValuesCommon(employee, museumEmployeeListOverlay, listOfGlobalIDs, indexForThisEntry, setDetailsButtonActive);
    }

    private void SetValuesCommon(Employee employee, MuseumEmployeeListOverlay museumEmployeeListOverlay, List<int> listOfGlobalIDs, int indexForThisEntry, bool setDetailsButtonActive)
    {
        // The list overlay passes true and the details overlay passes false, so a row shown inside
        // the details screen has no details button.
        DetailsButtonGO.SetActive(setDetailsButtonActive);
        _employee = employee;
        _museumEmployeeListOverlay = museumEmployeeListOverlay;
        _listOfGlobalIDs = listOfGlobalIDs;
        _indexForThisEntry = indexForThisEntry;
        // Ranges are shown as min-max, e.g. a minimum of 10 and a maximum of 25 give "10-25".
        SalaryRangeValueLabel.text = employee.MinSalaryRecord + "-" + employee.MaxSalaryRecord;
        MoraleRangeValueLabel.text = employee.MinMoraleRecord + "-" + employee.MaxMoraleRecord;
        NumberOfTimesSentToAdvancedTrainingValueLabel.text = employee.NumberOfTimesSentToAdvancedTraining.ToString();
        NumberOfSeasonsAvailableValueLabel.text = employee.NumSeasonsAvailable.ToString();
    }

    public override void Initialize()
    {
        base.Initialize();
        if(_employee != null)
        {
            Employee.ActiveOrInactiveStatusT activeOrInactiveStatus;
            // Only the out status is used here, to choose the status icon; the returned employee
            // is discarded.
            GamePlayerScriptRef.Player.GetActiveOrInactiveEmployeeBasedOnGlobalID(EmployeeType, _employee.GlobalID, out activeOrInactiveStatus);
            AssetsProviderScriptRef.GetEmployeeGroupIcon(EmployeeType, delegate(UnityEngine.Object value)
            {
                EmployeeGroupIcon.mainTexture = (Texture)value;
            });
            AssetsProviderScriptRef.GetEmployeeStatusIcon(activeOrInactiveStatus, delegate(UnityEngine.Object value)
            {
                EmployeeStatusIcon.mainTexture = (Texture)value;
            });
        }
    }
}
