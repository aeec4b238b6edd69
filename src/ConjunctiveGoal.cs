/*
 * Holds a list of goal IDs that belong together and prints them on one line.
 */
using System;
using System.Collections.Generic;

public class ConjunctiveGoal
{
	private List<String> _IDs = new List<String>();

	public ConjunctiveGoal()
	{
	}

	public List<String> IDs
	{
		get
		{
			return _IDs;
		}		
	}	

	public void AddConjunctiveGoalID(String goalID)
	{
		_IDs.Add(goalID);
	}

	/// <summary>
	/// Each ID is followed by a space, so the text ends with a space; an empty list gives an empty
	/// string.
	/// </summary>
	public override string ToString()
	{
		string str = string.Empty;
		foreach (string ID in _IDs)
		{
			str += ID + " ";
		}

		return str;
	}
}
