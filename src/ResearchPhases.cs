using System.Collections.Generic;

//Obfuscator: Name Change Ready
#pragma warning disable 414


//Obfuscator: Key Renaming, Prefix='_'
/// <summary>
/// Keeps track of the update results of a single employee assigned to a mission.
/// </summary>
public class MissionAssignmentUpdateResultEntry
{
    //Public Fields
	#region PUBLIC	
	#endregion
	
    //Private Fields
    #region Field Region
	private PersonnelManager.EmployeeTypeT _employeeType; 
	private int _employeeID; 
	private int _employeeGlobalID;
	/// <summary>
	/// Always exactly 6 entries, all starting at 0 until SetUpdateResults writes them.
	/// </summary>
	private float[] _updateResults = new float[6]; 
    #endregion

    #region Constructor
	public MissionAssignmentUpdateResultEntry(PersonnelManager.EmployeeTypeT employeeType, int employeeID, int employeeGlobalID)
    {
        this._employeeType = employeeType;
		this._employeeID = employeeID;
		this._employeeGlobalID = employeeGlobalID;
    }
    #endregion
	
    //Property Region
    #region PROPERTY
		    public int EmployeeID
			{
				get{return this._employeeID;}
			} 
			public int EmployeeGlobalID   
			{
				get{return this._employeeGlobalID;}
			} 
			
		public PersonnelManager.EmployeeTypeT EmployeeType
			{
				get{return this._employeeType;}
			} 
			
		public float[] UpdateResults
		{
			// Returns the live array, not a copy, so callers writing into it change this entry's
			// results.
			get{return _updateResults;}
		}
		
    #endregion
	
    //Method Region
    #region Mutator
	public void SetUpdateResults ( int index, float value)
	{
		// Index must be 0 to 5; any other value throws IndexOutOfRangeException.
		_updateResults [index] = value; 
	}
    #endregion
}
#pragma warning restore 414

//Obfuscator: Key Renaming, Prefix='_'
/// <summary>
/// This class keeps track of the results of the updates performed on each employee assigned to a mission.
/// It is used as a vehicle to transfer data between the mission assignment updates and the mission updates.
/// </summary>
public class MissionAssignmentsUpdateResults
{
	//Field Region
	public List<MissionAssignmentUpdateResultEntry> UpdateResults = new List<MissionAssignmentUpdateResultEntry>();
}	
