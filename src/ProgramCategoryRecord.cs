/// <summary>
/// Holds a program category's ID together with the year and period in which it was opened, as plain
/// get/set properties without any validation.
/// </summary>
public class ProgramCategoryRecord
{
    private string m_ID;
    private int m_YearOpened;
    private int m_PeriodOpened;
   
   

    public ProgramCategoryRecord()
    {
    }


    
    public string ID
    {
        get{ return this.m_ID; }
        set{ this.m_ID = value; }
    }

    

    public int YearOpened
    {
        get{ return this.m_YearOpened; }
		set{ this.m_YearOpened = value; }
    }
    
    
    
    public int PeriodOpened
    {
        get{ return this.m_PeriodOpened; }
		set{ this.m_PeriodOpened = value; }
    }
}
