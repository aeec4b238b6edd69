/// <summary>
/// Plain data record for a program: its category ID, its ID, and the year and period it was opened,
/// each exposed through a get/set property with no checks.
/// </summary>
public class ProgramRecord
{
	//
	// Fields
	//
	private string _pgmCtgID;

	private string _pgmID;

	private int _yearOpened;

	private int _periodOpened;

	//
	// Properties
	//
	public string PgmCtgID
	{
		get
		{
			return _pgmCtgID;
		}
		set
		{
			_pgmCtgID = value;
		}
	}

	public string PgmID
	{
		get
		{
			return _pgmID;
		}
		set
		{
			_pgmID = value;
		}
	}

	public int YearOpened
	{
		get
		{
			return _yearOpened;
		}
		set
		{
			_yearOpened = value;
		}
	}

	public int PeriodOpened
	{
		get
		{
			return _periodOpened;
		}
		set
		{
			_periodOpened = value;
		}
	}

	//
	// Constructors
	//
	public ProgramRecord()
	{
	}
}
