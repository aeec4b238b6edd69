// Stands in for the game's multiplayer (play-by-e-mail) HTTP server: the users, sessions, challenges and game
// instances it keeps (saved whole as JSON when a data file is set; file blobs as base64).
using System.Collections.Generic;

public class PBEMState
{
	public List<PBEMUser> Users = new List<PBEMUser>();
	public Dictionary<string, string> Sessions = new Dictionary<string, string>();	// cookie value -> login
	public List<PBEMChallenge> Challenges = new List<PBEMChallenge>();
	public List<PBEMInstance> Instances = new List<PBEMInstance>();
	public int NextChallengeID = 1;
	public int NextInstanceID = 1;
}

public class PBEMUser
{
	public string Login;
	public string Password;
	public string Email;
	public string Serial;
}

public class PBEMChallenge
{
	public enum StateT { Open, Accepted, Cancelled }

	public int ChallengeID;
	public string Creator;			// side 1
	public string GameName;
	public string Password;			// empty: public
	public string MiscData;
	public string MiscDataCRC32;
	public string IssueDate;
	public byte[] File;				// LZF-compressed game file, as sent
	public string CRC32;
	public StateT State;
}

public class PBEMInstance
{
	public int InstanceID;
	public int ChallengeID;
	public string GameName;
	public string Side1;			// creator
	public string Side2;			// joiner
	public string Status;
	public string StartDate;
	public int TurnNum;
	public int TurnSide;
	public string TurnPlayer;
	public string LastUploadDate;
	public string LastMovePlayer;
	public string LastDownloadDate;
	public string MiscData;
	public string MiscDataCRC32;
	public byte[] File;
	public string CRC32;
	public bool GameOver;
	public bool Resigned;
	public string WinningSide;
	public string GameOverDate;
}
