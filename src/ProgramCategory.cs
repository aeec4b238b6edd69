/*
 * Holds a program category's static data: ID, localized name, description and brief keys with
 * their text, category group, strict goal IDs and conjunctive goals. Scalars are set one by one
 * through properties. The two goal lists are filled through their Add methods and exposed as the
 * live lists, so callers share them. ToString writes a readable summary for inspection.
 */
using System.Collections.Generic;

public class ProgramCategory
{
    private string m_ID;
    private string m_NameStringID;
    private string m_Name;
    private string m_DescriptionStringID;
    private string m_Description;
    private string _briefStringID;
    private string _brief;
    private List<string> _strictGoalsIDs = new List<string>();
    private List<ConjunctiveGoal> _conjunctiveGoalsList = new List<ConjunctiveGoal>();
    private ProgramCategoryGroupIDT _programCategoryGroupID;



    public ProgramCategory()
    {
    }



    public string ID
    {
        get{ return m_ID; }
        set{ m_ID = value; }
    }
    
    
    
    public string NameStringID
    {
        get{ return m_NameStringID; }
        set{ m_NameStringID = value; }
    }
    
    
    
    public string Name
    {
        get{ return this.m_Name; }
        set{ this.m_Name = value; }
    }
    
    
    
    public string DescriptionStringID
    {
        get{ return m_DescriptionStringID; }
        set{ m_DescriptionStringID = value; }
    }


    public string Description
    {
        get{ return this.m_Description; }
        set{ this.m_Description = value; }
    }
    
    
    
    public string BriefStringID
    {
        get{ return _briefStringID; }
        set{ _briefStringID = value; }
    }


    public string Brief
    {
        get{ return _brief; }
        set{ _brief = value; }
    }

    
    
    public ProgramCategoryGroupIDT ProgramCategoryGroupID
    {
        get{ return _programCategoryGroupID; }
        set{ _programCategoryGroupID = value; }
    }
    
    
    
    public List<string> StrictGoalsIDs
    {
        get{ return _strictGoalsIDs; }
    }

    
    
    public void AddStrictGoalID( string goalID )
    {
        _strictGoalsIDs.Add( goalID );
    }

    
    
    public List<ConjunctiveGoal> ConjunctiveGoalsList
    {
        get{ return _conjunctiveGoalsList; }
    }


    
    /// <summary>
    /// Appends one ConjunctiveGoal per call, with no duplicate check.
    /// </summary>
    public void AddConjunctiveGoals( ConjunctiveGoal conjunctiveGoals )
    {
        _conjunctiveGoalsList.Add( conjunctiveGoals );
    }
  
    
    
    /// <summary>
    /// Brief and the string keys are not included. An empty goal list prints NO; otherwise strict
    /// goals share one line, and each conjunctive goal gets its own line from
    /// ConjunctiveGoal.ToString after an extra line break.
    /// </summary>
    public override string ToString()
    {
        string outputText = "ID: " + m_ID + "\n";
        outputText += "Name: " + m_Name + "\n";
        outputText += "Description: " + m_Description + "\n";
        outputText += "Program category group ID: " + _programCategoryGroupID + "\n";

        outputText += "Strict goals: ";
        if ( _strictGoalsIDs.Count == 0 )
        {
            outputText += "NO";
        }
        else
        {
            // Writing all goals.
            foreach ( string goal in _strictGoalsIDs )
            {
                outputText += goal + " ";
            }
        }
        outputText += "\n";

        outputText += "Conjunctive goals: ";
        if ( _conjunctiveGoalsList.Count == 0 )
        {
            outputText += "NO";
        }
        else
        {
            outputText += "\n";
            // Writing all goals.
            foreach ( ConjunctiveGoal conjGoals in _conjunctiveGoalsList )
            {
                outputText += conjGoals.ToString() + "\n";
            }
        }
        outputText += "\n";

        return outputText;
    }
}
