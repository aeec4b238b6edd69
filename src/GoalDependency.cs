/*
 * Ties a goal ID to the mission components involved in it and prints them in a readable multi-line
 * form.
 */
using System;
using System.Collections.Generic;

public class GoalDependency
{	
	private String _goalID;
	private List<MissionComponentInvolvedInGoalDependency> m_MsnCmpsInvolved = new List<MissionComponentInvolvedInGoalDependency>();
	
	public GoalDependency()
	{		
	}

	public String GoalID
	{
		get
		{
			return _goalID;
		}
		set
		{
			_goalID = value;			
		}
	}		

	/// <summary>
	/// Returns the live list; AddMsnCmpInvolvedGoalDependecy appends to the same list.
	/// </summary>
	public List<MissionComponentInvolvedInGoalDependency> MsnCmpsInvolved
	{
		get
		{
			return m_MsnCmpsInvolved;
		}		
	}

	
	public void AddMsnCmpInvolvedGoalDependecy(MissionComponentInvolvedInGoalDependency kMsnCmpInvolvedGoalDependecy)
	{						
		m_MsnCmpsInvolved.Add(kMsnCmpInvolvedGoalDependecy);
	}

	/// <summary>
	/// Prints the ID, the component count, one line per component from its own ToString, and a
	/// trailing blank line.
	/// </summary>
	public override string ToString()
	{
		string goalDependencyString = "ID: " + _goalID + "\n";
		goalDependencyString += "Mission commponents involved: " + m_MsnCmpsInvolved.Count + "\n";
		foreach (MissionComponentInvolvedInGoalDependency msnCmpInvolved in m_MsnCmpsInvolved)
		{
			goalDependencyString += msnCmpInvolved.ToString() + "\n";
		}			

		goalDependencyString += "\n";
		
		return goalDependencyString;
	}
}
