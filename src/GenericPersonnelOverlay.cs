/*
 * Base for personnel list overlays. It holds the visibility toggles and the sort criterion and
 * direction. Toggle and filter widgets call OnToggleOrRadioButtonsChange and the sort button calls
 * OnSortingButtonClicked. Both rebuild the ID list through
 * RetrieveFilteredAndOrderedEmployeesGlobalIDs, which filters the player's employees of
 * _employeeType, sorts them and returns their global IDs, then jump to page 1. Subclasses choose
 * whether inactive employees are eligible and handle entry clicks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DataModel;

public abstract class GenericPersonnelOverlay : GenericPaginatorOverlay
{
    /// <summary>
    /// The order matters: a Filters index is cast straight to this enum, so Filters[i] must match
    /// value i.
    /// </summary>
    public enum SortingCriteriaType
    {
        Alphabetic, Morale, Age, Skill01, Skill02, Skill03, Skill04, Skill05, Skill06
    }

    public enum SortingType
    {
        Ascending, Descending
    }
        
    //Toggles and radiobutton
    private bool _displayEmployeesActiveAvailable;
    private bool _displayEmployeesActiveInTraining;
    private bool _displayEmployeesActiveAssigned;
    private bool _displayEmployeesInactive;
    private bool _displayAstronautsInRestSeason;

    /// <summary>
    /// Only indexes 0 to 2 are read: available, in training, assigned.
    /// </summary>
    public UIToggle[] Toggles;
    public UIToggle EmployeesInactiveToggle;
    public UIToggle AstronautsInRestSeasonToggle;

    //Filters
    public UIToggle[] Filters;
    public UITexture[] SkillFiltersTextures;
    public Transform SortingIconTransform;
    public GameObject FlightDirectorSkillFilterGO;

    private SortingCriteriaType _sortingCriteriaType;
    private SortingType _sortingType;

    /// <summary>
    /// Stays INVALID until a subclass sets it, and Initialize reads it, so the type must be set
    /// first.
    /// </summary>
    protected PersonnelManager.EmployeeTypeT _employeeType = PersonnelManager.EmployeeTypeT.INVALID;
    /// <summary>
    /// Set when a filter selection picks a criterion; lets the next sort click apply it without
    /// flipping direction.
    /// </summary>
    protected bool _newSortingCriteriaEstablishedOnLastButtonsChange;

    public PersonnelManager.EmployeeTypeT EmployeeType
    {
        get { return _employeeType; }
    }

    public abstract void PersonnelEntryClicked(PersonnelManager.EmployeeTypeT employeeType, int id, EmployeeEntry selectedAvailableEmployeeEntry);

    public override void Initialize()
    {
        base.Initialize();

        // Groups other than mission control lose the last filter, the skill texture at index 5,
        // and the flight director filter object. For example, six skill textures become five.
        // Filters must hold at least one entry for this trim to run.
        if (Filters.Length > 0 && EmployeeType != PersonnelManager.EmployeeTypeT.MISSIONCONTROL)
        {
            ArrayHelper.DeleteArrayElement(ref Filters, Filters.Length - 1);
            ArrayHelper.DeleteArrayElement(ref SkillFiltersTextures, 5);
            if (FlightDirectorSkillFilterGO != null)
            {
                FlightDirectorSkillFilterGO.SetActive(false);
            }
        }

        // Requests one speciality icon per skill slot left after the trim, by index.
        for (int i = 0; i < SkillFiltersTextures.Length; i++)
        {
            AssetsProviderScriptRef.GetIconSpeciality(EmployeeType, i, (Object value) => SkillFiltersTextures[i].mainTexture = (Texture)value);
        }
    }

    protected override void Update()
    {
        base.Update();
        // Before the subclass marks the first update, the new-criterion flag is cleared, so filter
        // events during setup do not stop the first sort click from flipping direction.
        if (!_firstUpdateHasRan)
        {
            _newSortingCriteriaEstablishedOnLastButtonsChange = false;
        }
    }

    public void OnToggleOrRadioButtonsChange()
    {
        _displayEmployeesActiveAvailable = Toggles[0].value;
        _displayEmployeesActiveInTraining = Toggles[1].value;
        _displayEmployeesActiveAssigned = Toggles[2].value;
        if (EmployeesInactiveToggle != null)
        {
            _displayEmployeesInactive = EmployeesInactiveToggle.value;
        }
        else
        {
            _displayEmployeesInactive = false;
        }

        // The rest-season toggle only counts for astronauts; for other groups the flag is forced
        // off.
        if (AstronautsInRestSeasonToggle != null && _employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
        {
            _displayAstronautsInRestSeason = AstronautsInRestSeasonToggle.value;
        }
        else
        {
            _displayAstronautsInRestSeason = false;
        }

        int i = 0;
        // The first checked filter wins. If Filters[2] is checked, the criterion becomes Age.
        for (; i < Filters.Length; i++)
        {
            if (Filters[i].value)
            {
                _sortingCriteriaType = (SortingCriteriaType)i;
                _newSortingCriteriaEstablishedOnLastButtonsChange = true;
                break;
            }
        }

        // When no filter is checked, the toggle flags are still stored but the list is not rebuilt
        // until something else refreshes it.
        if (i != Filters.Length)
        {
            RefreshEntriesAndScreen();
        }
    }

    public void OnSortingButtonClicked()
    {
        // Just after a new criterion is picked, the first click only re-sorts with it; later
        // clicks flip between ascending and descending.
        if (!_newSortingCriteriaEstablishedOnLastButtonsChange)
        {
            _sortingType = _sortingType == SortingType.Ascending ? SortingType.Descending : SortingType.Ascending;
        }
        _newSortingCriteriaEstablishedOnLastButtonsChange = false;

        RefreshEntriesAndScreen();
    }

    public void RefreshEntriesAndScreen()
    {
        // The filtered, sorted result replaces the whole ID list used for paging.
        _allEntriesIDs = RetrieveFilteredAndOrderedEmployeesGlobalIDs(GamePlayerScriptRef.Player);
        // A new filter or order starts again from the first page, which every list has.
        SelectedPageNumber = 1;
        RefreshScreen();
    }
    
    protected abstract bool ListActiveAndInactiveEmployeesOrActiveOnly();

    public List<int> RetrieveFilteredAndOrderedEmployeesGlobalIDs(Player player)
    {
        List<Employee> allFilteredEmployees = new List<Employee>();

        // With inactive employees allowed, active ones go through the toggles, and inactive ones
        // are added only when the inactive toggle is on and IsInactiveEmployeeType accepts their
        // type.
        if (ListActiveAndInactiveEmployeesOrActiveOnly())
        {
            List<ActiveOrInactiveEmployee> allEmployees = player.GetAllActiveAndInactiveEmployeesFromGroup(_employeeType);

            foreach (ActiveOrInactiveEmployee employee in allEmployees)
            {
                if (employee.ActiveOrInactiveEmployeeType == ActiveOrInactiveEmployee.ActiveOrInactiveEmployeeT.Active)
                {
                    if (MustIncludeActiveEmployee(employee.Employee))
                    {
                        allFilteredEmployees.Add(employee.Employee);
                    }
                }
                else
                {
                    if (ActiveOrInactiveEmployee.IsInactiveEmployeeType(employee.ActiveOrInactiveEmployeeType) && _displayEmployeesInactive)
                    {
                        allFilteredEmployees.Add(employee.Employee);
                    }
                }
            }
        }
        else
        {
            List<Employee> allActiveEmployees = player.GetAllActiveEmployeesFromGroup(_employeeType);
            
            foreach (Employee employee in allActiveEmployees)
            {
                if (MustIncludeActiveEmployee(employee))
                {
                    allFilteredEmployees.Add(employee);
                }
            }
        }


        // Starts empty so the ID loop below still runs when no case matches. OrderBy and
        // OrderByDescending are stable, so ties keep their filter order.
        IEnumerable<Employee> orderedEmployees = new List<Employee>();
        if (_sortingType == SortingType.Ascending)
        {
            switch (_sortingCriteriaType)
            {
                case SortingCriteriaType.Alphabetic:
                    orderedEmployees = allFilteredEmployees.OrderBy(o => o.Name);
                    break;
                case SortingCriteriaType.Morale:
                    orderedEmployees = allFilteredEmployees.OrderBy(o => o.Morale);
                    break;
                case SortingCriteriaType.Age:
                    orderedEmployees = allFilteredEmployees.OrderBy(o => o.Age);
                    break;
                case SortingCriteriaType.Skill01:
                    orderedEmployees = allFilteredEmployees.OrderBy(o => o.GetSkillCompetency(0));
                    break;
                case SortingCriteriaType.Skill02:
                    orderedEmployees = allFilteredEmployees.OrderBy(o => o.GetSkillCompetency(1));
                    break;
                case SortingCriteriaType.Skill03:
                    orderedEmployees = allFilteredEmployees.OrderBy(o => o.GetSkillCompetency(2));
                    break;
                case SortingCriteriaType.Skill04:
                    orderedEmployees = allFilteredEmployees.OrderBy(o => o.GetSkillCompetency(3));
                    break;
                case SortingCriteriaType.Skill05:
                    orderedEmployees = allFilteredEmployees.OrderBy(o => o.GetSkillCompetency(4));
                    break;
                case SortingCriteriaType.Skill06:
                    orderedEmployees = allFilteredEmployees.OrderBy(o => o.GetSkillCompetency(5));
                    break;
            }
            // The sort icon points one way for ascending (0 degrees) and is turned 180 degrees for
            // descending.
            SortingIconTransform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            if (_sortingType == SortingType.Descending)
            {
                switch (_sortingCriteriaType)
                {
                    case SortingCriteriaType.Alphabetic:
                        orderedEmployees = allFilteredEmployees.OrderByDescending(o => o.Name);
                        break;
                    case SortingCriteriaType.Morale:
                        orderedEmployees = allFilteredEmployees.OrderByDescending(o => o.Morale);
                        break;
                    case SortingCriteriaType.Age:
                        orderedEmployees = allFilteredEmployees.OrderByDescending(o => o.Age);
                        break;
                    case SortingCriteriaType.Skill01:
                        orderedEmployees = allFilteredEmployees.OrderByDescending(o => o.GetSkillCompetency(0));
                        break;
                    case SortingCriteriaType.Skill02:
                        orderedEmployees = allFilteredEmployees.OrderByDescending(o => o.GetSkillCompetency(1));
                        break;
                    case SortingCriteriaType.Skill03:
                        orderedEmployees = allFilteredEmployees.OrderByDescending(o => o.GetSkillCompetency(2));
                        break;
                    case SortingCriteriaType.Skill04:
                        orderedEmployees = allFilteredEmployees.OrderByDescending(o => o.GetSkillCompetency(3));
                        break;
                    case SortingCriteriaType.Skill05:
                        orderedEmployees = allFilteredEmployees.OrderByDescending(o => o.GetSkillCompetency(4));
                        break;
                    case SortingCriteriaType.Skill06:
                        orderedEmployees = allFilteredEmployees.OrderByDescending(o => o.GetSkillCompetency(5));
                        break;
                }
                SortingIconTransform.rotation = Quaternion.Euler(0, 0, 180);
            }
        }

        List<int> orderedEmployeeIDs = new List<int>();
        // The LINQ ordering is deferred and only runs when this loop enumerates it.
        foreach (Employee employee in orderedEmployees)
        {
            orderedEmployeeIDs.Add(employee.GlobalID);
        }

        return orderedEmployeeIDs;
    }
    
    /// <summary>
    /// The first enabled toggle whose state matches decides; a non-matching toggle falls through to
    /// the next test. While the rest-season toggle is on, any case reaching that branch returns
    /// IsInRestSeason for astronauts and false for others. The unavailable test is reached only
    /// when that toggle is off, and it needs no toggle: with every toggle off, an unavailable
    /// employee is still shown.
    /// </summary>
    private bool MustIncludeActiveEmployee(Employee activeEmployee)
    {
        bool mustShow = false;
        if (_displayEmployeesActiveAvailable && activeEmployee.IsAvailable())
        {
            mustShow = true;
        }
        else if (_displayEmployeesActiveInTraining && activeEmployee.IsInTraining())
        {
            mustShow = true;
        }
        else if (_displayEmployeesActiveAssigned && activeEmployee.IsAssigned())
        {
            mustShow = true;
        }
        else if (_displayAstronautsInRestSeason)
        {
            if (activeEmployee is AstronautEmployee)
            {
                return (activeEmployee as AstronautEmployee).IsInRestSeason();
            }
        }
        else if (activeEmployee.IsUnavailable())
        {
            mustShow = true;
        }

        return mustShow;
    }
}
