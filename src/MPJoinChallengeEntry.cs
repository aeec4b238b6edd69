/*
 * One row in a joinable challenge list: SetValues fills its labels and stored data, and clicking
 * the row makes it the selected entry of its parent list overlay.
 */
using System;

public class MPJoinChallengeEntry : MPEntry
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

	public bool PrivateChallenge {
		get {
			return _privateChallenge;
		}
	}

	public string Comments {
		get {
			return _comments;
		}
	}
	
	public string MiscData {
		get {
			return _miscData;
		}
	}

	public long MiscDataCRC32 {
		get {
			return _miscDataCRC32;
		}
	}
	
	public MPGameModeT MPGameMode {
		get {
			return _mpGameMode;
		}
	}

	public SpaceAgencyT OpposingSpaceAgency {
		get {
			return _opposingSpaceAgency;
		}
	}

	public void SetValues(int challengeID, bool privateChallenge, string opponentName, string gameName, string gameMode, string faction, string timeStamp, string comments, string miscData, long miscDataCRC32, MPChallengeListOverlay mpChallengeListOverlay, bool enableGuidanceUnderlay)
	{
		this.ChallengeID = challengeID;
		// The labels show the strings as given, while gameMode and faction are also parsed into
		// enums below; Enum.Parse throws if either is not an exact, case-sensitive member name.
		this.PrivateChallengeLabel.text = privateChallenge.ToString();
		this.OpponentNameLabel.text = opponentName;
		this.GameModeLabel.text = gameMode;
		this.FactionLabel.text = faction;
		this.TimestampLabel.text = timeStamp;
		this.MPChallengeListOverlay = mpChallengeListOverlay;
		_privateChallenge = privateChallenge;
		_comments = comments;
		_miscData = miscData;
		_miscDataCRC32 = miscDataCRC32;
		_mpGameMode = (MPGameModeT)Enum.Parse(typeof(MPGameModeT), gameMode);
		_opposingSpaceAgency = (SpaceAgencyT)Enum.Parse(typeof(SpaceAgencyT), faction);
		
		// Shown or hidden as the caller asks.
		GuidanceUnderlayGO.SetActive(enableGuidanceUnderlay);
	}
	
	// ------------
	// Button Hooks
	// ------------
	public void OnClick()
	{
		// Replaces the parent overlay's current SelectedMPJoinChallengeEntry with this row.
		this.MPChallengeListOverlay.SelectedMPJoinChallengeEntry = this;
	}
}
