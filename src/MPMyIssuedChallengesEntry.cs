/// <summary>
/// A row in the list of the player's own issued challenges. SetValues fills the labels and keeps
/// the challenge data, parsing the mode and agency text into enums. Clicking the row makes it the
/// overlay's selected entry.
/// </summary>
public class MPMyIssuedChallengesEntry : MPEntry
{
	public MPChallengeListOverlay MPChallengeListOverlay;

	public int ChallengeID;

	public UILabel PrivateChallengeLabel;

	public UILabel OpponentNameLabel;

	public UILabel GameModeLabel;

	public UILabel FactionLabel;

	public UILabel TimestampLabel;

	private bool _privateChallenge;

	private string _comments;

	private string _miscData;

	private long _miscDataCRC32;

	private MPGameModeT _mpGameMode;

	private SpaceAgencyT _opposingSpaceAgency;

	public bool PrivateChallenge
	{
		get
		{
			return _privateChallenge;
		}
	}

	public string Comments
	{
		get
		{
			return _comments;
		}
	}

	public string MiscData
	{
		get
		{
			return _miscData;
		}
	}

	public long MiscDataCRC32
	{
		get
		{
			return _miscDataCRC32;
		}
	}

	public MPGameModeT MPGameMode
	{
		get
		{
			return _mpGameMode;
		}
	}

	public SpaceAgencyT OpposingSpaceAgency
	{
		get
		{
			return _opposingSpaceAgency;
		}
	}

	/// <summary>
	/// gameMode and faction must be exact enum names; otherwise Enum.Parse throws before the
	/// underlay is set.
	/// </summary>
	public void SetValues(int challengeID, bool privateChallenge, string opponentName, string gameName, string gameMode, string faction, string timeStamp, string comments, string miscData, long miscDataCRC32, MPChallengeListOverlay mpChallengeListOverlay, bool enableGuidanceUnderlay)
	{
		ChallengeID = challengeID;
		// The bool is shown as "True" or "False".
		PrivateChallengeLabel.text = privateChallenge.ToString();
		GameModeLabel.text = gameMode;
		FactionLabel.text = faction;
		TimestampLabel.text = timeStamp;
		MPChallengeListOverlay = mpChallengeListOverlay;
		_privateChallenge = privateChallenge;
		_comments = comments;
		_miscData = miscData;
		_miscDataCRC32 = miscDataCRC32;
		_mpGameMode = (MPGameModeT)System.Enum.Parse(typeof(MPGameModeT), gameMode);
		_opposingSpaceAgency = (SpaceAgencyT)System.Enum.Parse(typeof(SpaceAgencyT), faction);
		// The caller decides the underlay, alternating it by row.
		GuidanceUnderlayGO.SetActive(enableGuidanceUnderlay);
	}

	public void OnClick()
	{
		// The selection is held by the overlay, not by the row.
		MPChallengeListOverlay.SelectedMPMyIssuedChallengesEntry = this;
	}
}
