/*
 * Data holder for a goal's identifiers, texts, category, the goals it cancels and the prestige
 * granted on first and later achievements, with ToString producing a multi-line dump of all of
 * them.
 */
using System;
using System.Collections.Generic;

public class Goal
{
	private String _ID;
	private String _nameStringID;
	private String _name;
	private String _descriptionStringID;
	private String _description;
	private ProgramCategoryGroupIDT _programCategoryGroupID;
	private int _relatedCategoryID;
	private bool _isGeneric;
	private List<String> _goalsCancelledIDs = new List<String>();
	/// <summary>
	/// Slot 0 holds the prestige for the first achievement, slot 1 for the second and every later
	/// one.
	/// </summary>
	private int[] _prestigeGranted = new int[2];
	
	public Goal()
	{
	}

	public String ID
	{
		get
		{
			return _ID;
		}
		
		set
		{
			_ID = value;			
		}
	}

	public string NameStringID
	{
		get
		{
			return _nameStringID;
		}
		set
		{
			_nameStringID = value;
		}
	}

	public String Name
	{
		get
		{
			return _name;
		}		
		set
		{
			_name = value;
		}
	}

	public string DescriptionStringID
	{
		get
		{
			return _descriptionStringID;
		}
		set
		{
			_descriptionStringID = value;
		}
	}

	public String Description
	{
		get
		{
			return _description;
		}
		
		set
		{
			_description = value;
		}
	}

	public ProgramCategoryGroupIDT ProgramCategoryGroupID
	{
		get
		{
			return _programCategoryGroupID;
		}
		set
		{
			_programCategoryGroupID = value;
		}
	}	

	public int RelatedCategoryID
	{
		get
		{
			return _relatedCategoryID;
		}
		set
		{
			_relatedCategoryID = value;
		}
	}
	
	public bool IsGeneric
	{
		get
		{
			return _isGeneric;
		}		
		set
		{
			_isGeneric = value;
		}
	}

	/// <summary>
	/// Returns the live list, so changes made by callers affect the goal itself.
	/// </summary>
	public List<String> GoalsCancelledIDs
	{
		get
		{
			return _goalsCancelledIDs;
		}		
	}	

	public void AddGoalCancelledID(String goalID)
	{			
		_goalsCancelledIDs.Add(goalID);
	}
	/// <summary>
	/// Counts above 2 are clamped, so a fifth achievement reads slot 1 just like the second; counts
	/// below 1 are not clamped and index outside the array.
	/// </summary>
	public int GetPrestigeGranted (int numberOfTimesGoalWillBeAchievedOneBased)
	{
		if(numberOfTimesGoalWillBeAchievedOneBased > 2)
		{
			numberOfTimesGoalWillBeAchievedOneBased = 2;
		}

		return _prestigeGranted[numberOfTimesGoalWillBeAchievedOneBased - 1];
	}

	/// <summary>
	/// Only 1 and 2 are valid here, since nothing is clamped.
	/// </summary>
	public void SetPrestigeGranted(int numberOfTimesGoalWillBeAchievedOneBased, int prestige)
	{
		_prestigeGranted[numberOfTimesGoalWillBeAchievedOneBased - 1] = prestige;
	}

	public override string ToString()
	{
		string goalString = "ID: " + _ID + "\n";
		goalString += "Name: " + _name + "\n";
		goalString += "Description: " + _description + "\n";
		goalString += "Program category group ID: " + _programCategoryGroupID + "\n";
		goalString += "Related category ID: " + _relatedCategoryID + "\n";
		goalString += "Generic: " + _isGeneric.ToString() + "\n";
		goalString += "Goals cancelled: ";
		// An empty cancelled list prints NO instead of a blank.
		if (_goalsCancelledIDs.Count == 0)
		{
			goalString += "NO";
		}
		else
		{
			foreach (string ID in _goalsCancelledIDs)
			{
				goalString += ID + " ";
			}
		}		
		goalString += "\n";
		goalString += "Prestige Granted First Time: " + _prestigeGranted[0] + "\n";
		goalString += "Prestige Granted Second Time: " + _prestigeGranted[1] + "\n";

		return goalString;
	}
}
