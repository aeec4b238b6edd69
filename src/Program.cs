/*
 * Holds one program's static data: IDs, localized name and description keys with their text,
 * historic facts, category group, space agency, opening and maintenance costs, required mission
 * components, opening-cost deductions tied to other programs, and strict goals. Scalars go through
 * plain properties, while list data is filled through the Add methods and read back as the live
 * lists. The copy constructor gives the copy its own lists, so adding to one program does not
 * change the other, and ToString builds a multi-line summary.
 */
using System.Collections.Generic;

public class Program
{
    private string _PgmCtgID;
    private string _PgmID;
    private int _indexInsidePgmCtg;
    private string _nameStringID;
    private string _name;
    private string _descriptionStringID;
    private string _description;
    private string _historicFact;
    private int _numHistoricFacts;
    private ProgramCategoryGroupIDT _programCategoryGroupID;
    private SpaceAgencyT _spaceAgency;
    private float _openingCost;
    private float _maintenanceCost;


    /// <summary>
    /// Leaves every scalar at its default and every list empty, ready to be filled through the
    /// setters and Add methods.
    /// </summary>
    public Program()
    {
    }
    

    
    /// <summary>
    /// Copies the scalars and builds new lists from the source's lists. OpeningCostDeduction is a
    /// class, so the copied list still shares its deduction objects with the source.
    /// </summary>
    public Program( Program aProgram )
    {
        this._PgmCtgID = aProgram._PgmCtgID;
        this._PgmID = aProgram._PgmID;
        this._indexInsidePgmCtg = aProgram._indexInsidePgmCtg;
        this._nameStringID = aProgram._nameStringID;
        this._name = aProgram._name;
        this._descriptionStringID = aProgram._descriptionStringID;
        this._description = aProgram._description;
        this._historicFact = aProgram._historicFact;
        this._numHistoricFacts = aProgram._numHistoricFacts;
        this._historicFactsStringsIDs = new List<string>( aProgram._historicFactsStringsIDs );
        this._historicFacts = new List<string>( aProgram._historicFacts );
        this._programCategoryGroupID = aProgram._programCategoryGroupID;
        this._spaceAgency = aProgram._spaceAgency;
        this._openingCost = aProgram._openingCost;
        this._maintenanceCost = aProgram._maintenanceCost;
        this._requiredMsnCmpsIDs = new List<string>( aProgram._requiredMsnCmpsIDs );
        this._openingCostDeductions = new List<OpeningCostDeduction>( aProgram._openingCostDeductions );
        this._strictGoalsIDs = new List<string>( aProgram._strictGoalsIDs );
    }



    public string PgmCtgID
    {
        get{ return _PgmCtgID; }
        set{ _PgmCtgID = value; }
    }


    
    public string PgmID
    {
        get{ return _PgmID; }
        set{ _PgmID = value; }
    }



    public int IndexInsidePgmCtg
    {
        get{ return _indexInsidePgmCtg; }
        set{ _indexInsidePgmCtg = value; }
    }
    
    
    
    public string NameStringID    
    {
        get{ return _nameStringID; }
        set{ _nameStringID = value; }
    }



    public string Name    
    {
        get{ return _name; }
        set{ _name = value; }
    }
    


    public string DescriptionStringID   
    {
        get{ return _descriptionStringID; }
        set{ _descriptionStringID = value; }
    }
    
    

    public string Description    
    {
        get{ return _description; }
        set{ _description = value; }
    }



    /// <summary>
    /// A single fact string, kept apart from the HistoricFacts list.
    /// </summary>
    public string HistoricFact
    {
        get{ return _historicFact; }
        set{ _historicFact = value; }
    }



    /// <summary>
    /// Set independently; nothing here keeps it equal to the count of HistoricFacts.
    /// </summary>
    public int NumHistoricFacts
    {
        get{ return _numHistoricFacts; }
        set{ _numHistoricFacts = value; }
    }


    private List<string> _historicFactsStringsIDs = new List<string>();

    /// <summary>
    /// Returns the list itself, like the other list properties, so a caller adding to it changes
    /// this program.
    /// </summary>
    public List<string> HistoricFactsStringsIDs
    {
        get{ return _historicFactsStringsIDs; }
    }


    public void AddHistoricFactStringID( string historicFactStringID )
    {
        _historicFactsStringsIDs.Add( historicFactStringID );
    }

    
    
    private List<string> _historicFacts = new List<string>();

    public List<string> HistoricFacts
    {
        get{ return _historicFacts; }
    }


    public void AddHistoricFact( string historicFact )
    {
        _historicFacts.Add( historicFact );
    }

    

    public ProgramCategoryGroupIDT ProgramCategoryGroupKind
    {
        get{ return _programCategoryGroupID; }
        set{ _programCategoryGroupID = value; }
    }



    public SpaceAgencyT SpaceAgency
    {
        get{ return _spaceAgency; }
        set{ _spaceAgency = value; }
    }



    public float OpeningCost
    {
        get{ return _openingCost; }
        set{ _openingCost = value; }
    }



    public float MaintenanceCost
    {
        get{ return _maintenanceCost; }
        set{ _maintenanceCost = value; }
    }



    private List<string> _requiredMsnCmpsIDs = new List<string>();

    public List<string> RequiredMsnCmpsIDs
    {
        get{ return _requiredMsnCmpsIDs; }
    }


    public void AddRequiredMsnCmpID( string msnCmpID )
    {
        _requiredMsnCmpsIDs.Add( msnCmpID );
    }



    /// <summary>
    /// Pairs another program's ID with a factor; nothing in this class applies the factor to
    /// OpeningCost.
    /// </summary>
    public class OpeningCostDeduction
    {
        public ProgramID ProgramID;
        public float DeductionFactor;
        
        /// <summary>
        /// Builds the ProgramID from one string; the other constructor takes a ready-made
        /// ProgramID.
        /// </summary>
        public OpeningCostDeduction( string programID, float deductionFactor )
        {
            this.ProgramID = new ProgramID( programID );
            this.DeductionFactor = deductionFactor;
        }
        
        public OpeningCostDeduction( ProgramID programID, float deductionFactor )
        {
            this.ProgramID = programID;
            this.DeductionFactor = deductionFactor;
        }
    }



    private List<OpeningCostDeduction> _openingCostDeductions = new List< OpeningCostDeduction >();

    public List<OpeningCostDeduction> OpeningCostDeductions
    {
        get{ return _openingCostDeductions; }
    }


    /// <summary>
    /// Only the string-ID form is offered here, so deductions added through this method always
    /// build their ProgramID from the string.
    /// </summary>
    public void AddOpeningCostDeduction( string programID, float deductionFactor )
    {
        _openingCostDeductions.Add( new OpeningCostDeduction( programID, deductionFactor ) );
    }

    
    
    private List<string> _strictGoalsIDs = new List<string>();

    public List<string> StrictGoalsIDs
    {
        get{ return _strictGoalsIDs; }
    }


    public void AddStrictGoalID( string goalID )
    {
        _strictGoalsIDs.Add( goalID );
    }
    
    
    
    /// <summary>
    /// Writes ID, name, description, group, agency, opening cost, required components and strict
    /// goals, each on its own line; maintenance cost, category ID and historic facts are left out.
    /// With no strict goals the line reads "Strict goals: NO".
    /// </summary>
    public override string ToString()
    {
        string outputText = "ID: " + this._PgmID + "\n";
        outputText += "Name: " + this._name + "\n";
        outputText += "Description: " + this._description + "\n";
        outputText += "Category group kind: " + this._programCategoryGroupID + "\n";
        outputText += "Space agency: " + this._spaceAgency.ToString() + "\n";
        outputText += "Opening cost: " + this._openingCost + "\n";

        outputText += "Required mission components IDs: ";
        // Writing all mission components (IDs) for the program.
        foreach ( string msnCmpId in this._requiredMsnCmpsIDs )
        {
            // Each ID is followed by a space, so the line ends with a trailing space before the
            // next break.
            outputText += msnCmpId + " ";
        }

        outputText += "\nStrict goals: ";
        if ( _strictGoalsIDs.Count == 0 )
        {
            outputText += "NO";
        }
        else
        {
            // Writing all strict goals.
            foreach ( string goal in _strictGoalsIDs )
            {
                outputText += goal + " ";
            }
        }
        outputText += "\n";

        return outputText;
    }
}
