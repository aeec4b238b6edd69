/*
 * Drives a play-by-email game service over HTTP. Each public request method builds a query URI
 * from the server prefix, starts a WWW request and hands it to a WaitFor coroutine. Once the
 * response arrives, the coroutine either reports the transport error in a popup or wraps the
 * response in NotifyResults. That object's parsed error code decides whether the observer's
 * PBEMNotify or its non-zero callback runs. Authentication stores the session cookie that later
 * requests send in their headers, a successful download records the instance ID the upload
 * wrappers reuse, and every upload saves its arguments so it can be replayed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using SimpleJSON;

public class PBEMManager : MonoBehaviour
{
	// Prefix to all resources found on the server: the [PBEM] ServerURL setting of settings.ini, else the code's own address
	private const string DefaultURIPrefix = "http://www.torletro.com/PBEM2/BA_SPM_Pc/";
	/// <summary>
	/// Evaluated on every access, so each request builds a new IniParser; a null setting falls back
	/// to the constant. Script names such as info.php are appended directly, so a configured value
	/// needs its trailing slash.
	/// </summary>
	private string URIPrefix { get { return new IniParser(Application.dataPath + "/settings.ini").GetSetting("PBEM", "ServerURL") ?? DefaultURIPrefix; } }
	/// <summary>
	/// Joins the fields of the misc data string sent with challenges and uploads, and the listing
	/// parsers split on it again; for example "M{PBEM_SEPARATOR}A" splits into the two fields "M"
	/// and "A".
	/// </summary>
	public const string PBEMSeparator = "{PBEM_SEPARATOR}";
	public SceneOrchestrator SceneOrchestratorScriptRef;
	/// <summary>
	/// Written only by WaitForAuthentication, from the value half of the first name=value pair of
	/// the Set-Cookie header; while it is null the session counts as not authenticated.
	/// </summary>
	private string _cookie;
	/// <summary>
	/// Name half of that same pair; it is paired with _cookie into the Cookie header by
	/// GetWWWFormWithRequiredHeadersAndBaseURI.
	/// </summary>
	private string _cookieName;
	/// <summary>
	/// Set when a download succeeds and sent as InstanceID by the four upload wrappers; it is
	/// emptied when a download or a challenge password check fails at transport level.
	/// </summary>
	private string _lastDonwloadedGameInstanceID = string.Empty;
	/// <summary>
	/// Assigned only by PerformSerialExchange and handed to MultiplayerUploadComplete, so it stays
	/// null if no serial exchange has run in this component.
	/// </summary>
	private GameWorld _gameWorld;
	/// <summary>
	/// Undefined is pinned at -1, so Interseason and SpaceComplex take 0 and 1.
	/// </summary>
	public enum NextScreenToShowWhenLoadingGame { Undefined = -1, Interseason, SpaceComplex }

	public bool AuthenticationAlreadyPerformedOnThisSession
	{
		get
		{
			// Becomes true once an authentication response with a success code has supplied a
			// cookie; nothing in this class sets the cookie back to null.
			return _cookie != null;
		}
	}

	#region Unity Events

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	#endregion
	#region Send PBEM commands - public methods

	public void PerformSerialExchange(string serialNumber, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup, GameWorld gameWorld)
	{
		// Kept so that later upload completions can pass the same world to the scene orchestrator.
		_gameWorld = gameWorld;

		string uri = string.Empty;
		// A plain GET with no query; the coroutine reports the reply under the command name
		// "serial_information".
		uri = URIPrefix + "info.php";

		Debug.Log("Sending URI: " + uri);
		WWW www = new WWW(uri);

		StartCoroutine(WaitForSerialExchange(www, pbemObserver, baseScreenForDisplayingErrorPopup));
	}
	
	/// <summary>
	/// Sends the new account fields as a GET query to the registration script; the reply reaches
	/// the observer under "register".
	/// </summary>
	public void RegisterUser(string serialNumber, string login, string password, string email, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		string uri = URIPrefix;
		uri += "register_steam.php?";
		uri += "&login=" + login;
		// EscapeString turns spaces into %20, so a password or email containing spaces or reserved
		// characters stays within its query parameter.
		uri += "&password=" + EscapeString(password);
		uri += "&email=" + EscapeString(email);

		// The logged copy has the password value masked; the request itself still carries it.
		Debug.Log("Sending URI: " + RedactPasswordsForLog(uri));
		WWW www = new WWW(uri);
		
		StartCoroutine(WaitForRegisterUser(www, pbemObserver, baseScreenForDisplayingErrorPopup));
	}
	
	/// <summary>
	/// On a success code the authentication coroutine captures the session cookie before notifying
	/// the observer under "auth".
	/// </summary>
	public void PerformAuthentication(string serialNumber, string login, string password, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		string uri = URIPrefix;
		uri += "auth_steam.php?";
		// An empty serial number is sent as the literal "new" rather than as an empty parameter.
		if (serialNumber.Equals(string.Empty))
			serialNumber = "new";
		uri += "serialNum=" + serialNumber;
		uri += "&login=" + login;
		uri += "&password=" + EscapeString(password);
		
		Debug.Log("Sending URI: " + RedactPasswordsForLog(uri));
		WWW www = new WWW(uri);
		
		StartCoroutine(WaitForAuthentication(www, pbemObserver, baseScreenForDisplayingErrorPopup));
	}
	
	/// <summary>
	/// Reads the whole save file into memory, compresses it with CLZF and posts the compressed
	/// bytes as the request body, with the cookie headers. The query carries the game name, two
	/// players, product 0, challenger side 1, an optional password, the misc data with its CRC, the
	/// compressed size and the CRC of the body. The stream is closed here, so the caller cannot
	/// read from it afterwards.
	/// </summary>
	public void IssueChallenge(FileStream filestream, string gameName, string gameMode, SpaceAgencyT challengeCreatorSpaceAgency, string challengePassword, string gameComments, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string uri;
		// The trailing "?" lets the first parameter be appended without its own separator.
		GetWWWFormWithRequiredHeadersAndBaseURI("issue_challenge.php?", out wwwForm, out wwwFormHeaders, out uri);

		// Prepare game's binary file for upload
		byte[] buffer = new byte[filestream.Length];
		// The length is cast to int, so the whole file must fit in one array.
		filestream.Read(buffer, 0, (int)filestream.Length);
		byte[] compressedBuffer = new byte[buffer.Length];

		compressedBuffer = global::CLZF.Compress(buffer);
		int compressedBufferSize = compressedBuffer.Length;
		Array.Resize<byte>(ref compressedBuffer, compressedBufferSize);
		// The CRC is taken over the compressed bytes, so it describes the uploaded body rather
		// than the original file.
		uint crc = DamienG.Security.Cryptography.Crc32.Compute(compressedBuffer);

		gameName = EscapeString(gameName);
		
		uri += "GameName=" + gameName;
		uri += "&PlayersNum=2";		// SPM is only a 2 player game
		uri += "&ProductID=0";		// Only one Product ID (i.e. game) per web site URI
		uri += "&ChallengerSide=1";
		// When the password is empty, the ChallengePassword parameter is left out entirely.
		if (!challengePassword.Equals(string.Empty))
			uri += "&ChallengePassword=" + EscapeString(challengePassword);	

		// The layout is mode, separator, creator agency and, only when comments exist, separator
		// and comments. For example "M{PBEM_SEPARATOR}A{PBEM_SEPARATOR}hi" is read back as
		// GameMode "M", OpposingFaction A and Comments "hi".
		string miscData = gameMode;
		miscData += PBEMSeparator;
		miscData += challengeCreatorSpaceAgency;

		if (!gameComments.Equals(string.Empty))
		{
			miscData += PBEMSeparator;
			miscData += gameComments;
		}

		// The checksum is computed over the UTF-8 bytes of the raw text, before URL escaping, so
		// it covers the unescaped form.
		byte[] miscDataBuffer = Encoding.UTF8.GetBytes(miscData);
		uint miscDataCRC32 = DamienG.Security.Cryptography.Crc32.Compute(miscDataBuffer);
		
		miscData = EscapeString(miscData);
		
		uri += "&MiscData=" + miscData;
		uri += "&MiscDataCRC32=" + miscDataCRC32;
		// The size sent is that of the compressed buffer, matching the body actually posted.
		uri += "&FileSize=" + compressedBufferSize;
		uri += "&CRC32=" + crc.ToString();

		byte[] dataBuffer = wwwForm.data;
		dataBuffer = compressedBuffer;

		Debug.Log("Sending URI: " + RedactPasswordsForLog(uri));
		
		// The file content is already in the buffer, so closing the stream before sending loses
		// nothing.
		filestream.Close();
		
		// Send request
		WWW www = new WWW(uri, dataBuffer, wwwFormHeaders);
		
		StartCoroutine(WaitForIssueChallenge(www, pbemObserver, baseScreenForDisplayingErrorPopup));
    }
	
	/// <summary>
	/// A GET with only the cookie headers; the observer receives the reply under "list_challenges"
	/// and then parses it with one of the Retrieve methods.
	/// </summary>
	public void ListChallenges(string challengerName, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string uri;
		// No "?" here because no parameters follow.
		GetWWWFormWithRequiredHeadersAndBaseURI("list_challenges.php", out wwwForm, out wwwFormHeaders, out uri);
			
		Debug.Log("Sending URI: " + uri);

		// Send request
		WWW www = new WWW(uri, null, wwwFormHeaders);

		StartCoroutine(WaitForListChallenges(www, pbemObserver, baseScreenForDisplayingErrorPopup));
	}

	/// <summary>
	/// Cancels by ID; the reply goes to the observer under "cancel_challenge".
	/// </summary>
	public void CancelChallenge(string challengeID, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string uri;
		GetWWWFormWithRequiredHeadersAndBaseURI("cancel_challenge.php?", out wwwForm, out wwwFormHeaders, out uri);
		uri += "ChallengeID=" + challengeID;
		
		Debug.Log("Sending URI: " + uri);

		// Send request
		WWW www = new WWW(uri, null, wwwFormHeaders);
		
		StartCoroutine(WaitForCancelChallenge(www, pbemObserver, baseScreenForDisplayingErrorPopup));
	}
	
	/// <summary>
	/// Asks the server to verify a challenge password; the reply goes to the observer under
	/// "check_challenge_password".
	/// </summary>
	public void CheckChallengePassword(string challengeID, string challengePassword, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string uri;
		GetWWWFormWithRequiredHeadersAndBaseURI("check_challenge_password.php?", out wwwForm, out wwwFormHeaders, out uri);
		uri += "ChallengeID=" + challengeID;
		// Escaped like other free text; the logged URI masks it because the redaction pattern also
		// matches "ChallengePassword=".
		uri += "&ChallengePassword=" + EscapeString(challengePassword);

		Debug.Log("Sending URI: " + RedactPasswordsForLog(uri));

		// Send request
		WWW www = new WWW(uri, null, wwwFormHeaders);
		
		StartCoroutine(WaitForCheckChallengePassword(www, pbemObserver, baseScreenForDisplayingErrorPopup));
	}

	/// <summary>
	/// Joins a challenge as player side 2. The method builds a three-field misc data string, stores
	/// its raw form on the game world, and sends the escaped form with its CRC and the previous CRC
	/// supplied by the caller.
	/// </summary>
	public void AcceptChallenge(string challengeID, string challengePasswd, MPGameModeT mpGameMode, SpaceAgencyT challengeCreatorSpaceAgency, SpaceAgencyT playerSpaceAgency, string playerName, long previousMiscDataCRC32, GameWorld gameWorld, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string uri;
		GetWWWFormWithRequiredHeadersAndBaseURI("accept_challenge.php?", out wwwForm, out wwwFormHeaders, out uri);
		uri += "ChallengeID=" + challengeID;

		if (!challengePasswd.Equals(string.Empty))
			uri += "&ChallengePassword=" + EscapeString(challengePasswd);

		// The accepting player always takes side 2, opposite the challenger side 1 set in
		// IssueChallenge.
		uri += "&PlayerSide=" + "2";
		uri += "&PlayerNext=" + playerName;
		// Sent as a decimal long exactly as supplied; the listing parsers read the server's
		// MiscDataCRC32 into a long of the same type.
		uri += "&PreviousMiscDataCRC32=" + previousMiscDataCRC32;

		// Mise en place des donnees propre au multijoueur
		string miscData = mpGameMode.ToString();
		// Field 0 holds the mode, field 1 the creator's agency and field 2 the accepting player's
		// agency. This is the order RetrieveWholeListOfGamesInProgress relies on when it indexes
		// by TurnSide: TurnSide 1 selects field 1 and TurnSide 2 selects field 2.
		miscData += PBEMSeparator;
		miscData += challengeCreatorSpaceAgency.ToString();
        miscData += PBEMSeparator;
        miscData += playerSpaceAgency.ToString();
        // The game world gets the unescaped string; only the query copy below is escaped.
        gameWorld.MiscDataFromMPGame = miscData;

		// As in IssueChallenge, the CRC covers the raw UTF-8 text, not the escaped text.
		byte[] miscDataBuffer = Encoding.UTF8.GetBytes(miscData);
		uint miscDataCRC32 = DamienG.Security.Cryptography.Crc32.Compute(miscDataBuffer);
		
		miscData = EscapeString(miscData);
		
		uri += "&MiscData=" + miscData;
		uri += "&MiscDataCRC32=" + miscDataCRC32;
		
		Debug.Log("Sending URI: " + RedactPasswordsForLog(uri));

		// Send request
		WWW www = new WWW(uri, null, wwwFormHeaders);
		
		StartCoroutine(WaitForAcceptChallenge(www, pbemObserver, baseScreenForDisplayingErrorPopup));
	}

	/// <summary>
	/// Parses the accept response and returns the numeric "id" of the first element of its
	/// "Instances" array; int.Parse throws if that value is absent or not numeric.
	/// </summary>
	public int GetAcceptedChallengeInstanceID(NotifyResults notifyResults)
	{
		JSONNode jsonNode = JSON.Parse(notifyResults.WWWText);
		// Only index 0 is read, so the response must list at least one instance.
		int instanceID = int.Parse(jsonNode["Instances"][0]["id"]);

		return instanceID;
	}

    /// <summary>
    /// Parses the full list and then keeps only the entries whose ChallengerName equals playerName,
    /// using an exact, case-sensitive comparison.
    /// </summary>
    public List<AvailableChallengeEntry> RetrieveListOfAvailableChallengeEntriesHostedByPlayer(NotifyResults notifyResults, string playerName)
	{
		List<AvailableChallengeEntry> availableChallengeEntries = RetrieveListOfAvailableChallengeEntriesInner(notifyResults);

		availableChallengeEntries.RemoveAll(o => !o.ChallengerName.Equals(playerName));
		
		return availableChallengeEntries;
	}
	
	/// <summary>
	/// Returns every parsed entry without filtering.
	/// </summary>
	public List<AvailableChallengeEntry> RetrieveWholeListOfAvailableChallengeEntries(NotifyResults notifyResults)
	{
		return RetrieveListOfAvailableChallengeEntriesInner(notifyResults);
	}


	/// <summary>
	/// Expects a top-level JSON array and maps each element to an entry. Misc data is split on
	/// PBEMSeparator: an empty first field gives Undefined mode and agency, and a third field, when
	/// present, becomes the comments.
	/// </summary>
	private List<AvailableChallengeEntry> RetrieveListOfAvailableChallengeEntriesInner(NotifyResults notifyResults)
	{
		List<AvailableChallengeEntry> availableChallengeEntries = new List<AvailableChallengeEntry>();
		
		// The text is parsed on its own here, independently of the NotifyResults error-code
		// parsing.
		JSONNode jsonNode = JSON.Parse(notifyResults.WWWText);
		Debug.Log(notifyResults.WWWText);

        // The null check in the loop condition turns text that does not parse into an empty list
        // instead of an exception.
        for (int i = 0; jsonNode != null && i < jsonNode.Count; i++)
        {
            AvailableChallengeEntry challengeEntry = new AvailableChallengeEntry();

            // int.Parse, bool.Parse and long.Parse throw on any element whose field is missing or
            // malformed, which aborts the whole list.
            challengeEntry.ChallengeID = int.Parse(jsonNode[i]["ChallengeID"]);
            challengeEntry.PrivateChallenge = bool.Parse(jsonNode[i]["Private"]);
            challengeEntry.ChallengerName = jsonNode[i]["ChallengerName"];
            // Reverses the EscapeString applied at issue time, so "my%20game" comes back as "my
            // game".
            challengeEntry.GameName = WWW.UnEscapeURL(jsonNode[i]["GameName"]);
            challengeEntry.MiscData = jsonNode[i]["MiscData"];

            // StringSplitOptions.None keeps empty fields, so field positions stay fixed even when
            // a value is blank.
            string[] splitMiscData = challengeEntry.MiscData.Split(new string[] { PBEMSeparator }, StringSplitOptions.None);
            // When field 0 is non-empty, field 1 must exist and be a SpaceAgencyT member name, or
            // Enum.Parse throws.
            if (splitMiscData[0].Length > 0)
            {
                challengeEntry.GameMode = splitMiscData[0];
                challengeEntry.OpposingFaction = (SpaceAgencyT)Enum.Parse(typeof(SpaceAgencyT), splitMiscData[1]);
            }
            else
            {
                // An entry without misc data still appears in the list, with Undefined mode and
                // agency.
                challengeEntry.GameMode = MPGameModeT.Undefined.ToString();
                challengeEntry.OpposingFaction = SpaceAgencyT.SpaceAgencyUndefined;
            }
            challengeEntry.Timestamp = jsonNode[i]["IssueDate"];
            challengeEntry.MiscDataCRC32 = long.Parse(jsonNode[i]["MiscDataCRC32"]);
            // Only a third field yields comments; a two-field string such as one from
            // AcceptChallenge gives an empty string.
            challengeEntry.Comments = splitMiscData.Length > 2 ? splitMiscData[2] : string.Empty;

            availableChallengeEntries.Add(challengeEntry);
        }
        return availableChallengeEntries;
	}

	public void ListGamesInProgress(PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string uri;
		GetWWWFormWithRequiredHeadersAndBaseURI("games_list.php", out wwwForm, out wwwFormHeaders, out uri);
		
		Debug.Log("Sending URI: " + uri);

		// Send request
		WWW www = new WWW(uri, null, wwwFormHeaders);
		
		StartCoroutine(WaitForListGamesInProgress(www, pbemObserver, baseScreenForDisplayingErrorPopup));
	}


	/// <summary>
	/// Parses the games list array into GameInProgress entries. Misc data is read with ToString,
	/// which returns the JSON-serialised form including quotes, so CleanupMiscData trims those.
	/// TurnSide then picks which agency field names the side to move.
	/// </summary>
	public List<GameInProgress> RetrieveWholeListOfGamesInProgress(NotifyResults notifyResults)
	{
		List<GameInProgress> gameInProgressEntries = new List<GameInProgress>();

		JSONNode jsonNode = JSON.Parse(notifyResults.WWWText);
		Debug.Log(notifyResults.WWWText);

        for (int i = 0; jsonNode != null && i < jsonNode.Count; i++)
        {
            Debug.Log(jsonNode[i]);
            GameInProgress gameInProgress = new GameInProgress();

            // This goes through CleanupMiscData, unlike the challenge list, which reads the string
            // value directly.
            gameInProgress.MiscData = CleanupMiscData(jsonNode[i]["MiscData"].ToString());
            gameInProgress.ChallengeID = int.Parse(jsonNode[i]["ChallengeID"]);
            gameInProgress.InstanceID = int.Parse(jsonNode[i]["InstanceID"]);
            gameInProgress.Status = jsonNode[i]["Status"];
            gameInProgress.GameName = WWW.UnEscapeURL(jsonNode[i]["GameName"]);
            gameInProgress.StartDate = jsonNode[i]["StartDate"];
            gameInProgress.TurnSide = int.Parse(jsonNode[i]["TurnSide"]);
            gameInProgress.TurnNum = int.Parse(jsonNode[i]["TurnNum"]);
            gameInProgress.TurnPlayer = jsonNode[i]["TurnPlayer"];
            gameInProgress.GameOver = bool.Parse(jsonNode[i]["GameOver"]);
            // The winning side and game-over date are read only for finished games; for others
            // they stay null.
            if (gameInProgress.GameOver)
            {
                gameInProgress.WinningSide = jsonNode[i]["WinningSide"];
                gameInProgress.GameOverDate = jsonNode[i]["GameOverDate"];
            }
            string[] splitMiscData = gameInProgress.MiscData.Split(new string[] { PBEMSeparator }, StringSplitOptions.None);
            if (splitMiscData[0].Length > 0)
            {
                gameInProgress.GameMode = splitMiscData[0];
                // TurnSide indexes the split fields directly. With
                // "M{PBEM_SEPARATOR}A{PBEM_SEPARATOR}B", TurnSide 1 gives A and TurnSide 2 gives
                // B; an index past the last field throws IndexOutOfRangeException.
                gameInProgress.TurnSpaceAgency = (SpaceAgencyT)Enum.Parse(typeof(SpaceAgencyT), splitMiscData[gameInProgress.TurnSide]);
            }
            else
            {
                // The entry is still added, with GameMode null and TurnSpaceAgency left at its
                // default value.
                Debug.LogError("Miscellaneous data is empty.");
            }
            gameInProgress.LastUploadDate = jsonNode[i]["LastUploadDate"];
            gameInProgress.MiscDataCRC32 = long.Parse(jsonNode[i]["MiscDataCRC32"]);
            gameInProgressEntries.Add(gameInProgress);
        }

        return gameInProgressEntries;
	}

	/// <summary>
	/// Fetches an instance by ID. The ID is recorded only when the download succeeds, which is what
	/// makes later uploads target the same instance.
	/// </summary>
	public void DownloadGameInstance(string instanceID, PBEMObserver pbemObserver, MPOverlayBase mpOverlayBase, string baseScreenForDisplayingErrorPopup)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string uri;
		GetWWWFormWithRequiredHeadersAndBaseURI("download_instance.php?", out wwwForm, out wwwFormHeaders, out uri);
		uri += "InstanceID=" + instanceID;

		Debug.Log("Sending URI: " + uri);

		// Send request
		WWW www = new WWW(uri, null, wwwFormHeaders);
		
		// The overlay is passed along so the coroutine can change its message once the data has
		// arrived.
		StartCoroutine(WaitForDownloadGameInstance(www, instanceID, pbemObserver, mpOverlayBase, baseScreenForDisplayingErrorPopup));
	}

	/// <summary>
	/// Each of the four upload wrappers first pushes the connecting overlay, which
	/// WaitForUploadGameInstance removes when the request ends. All four target the last downloaded
	/// instance. This one sends an ordinary turn: GameOver "0", no winning side, Resigned "0".
	/// </summary>
	public void UploadGameInstanceAndPopScene(MemoryStream mpGameFileStream, string miscData, string opponentName, string turnNum, SceneOrchestrator sceneOrchestrator, string baseScreenForDisplayingResultsPopup)
	{
		// Shown before the request starts and removed in WaitForUploadGameInstance on both the
		// success and the failure path.
		SceneOrchestratorScriptRef.AddWorldMapConnectingToPBEMOverlay();
		
		UploadGameInstanceAndPopSceneInner(_lastDonwloadedGameInstanceID, opponentName, turnNum, "0", mpGameFileStream, miscData, string.Empty, "0", sceneOrchestrator, baseScreenForDisplayingResultsPopup);
	}
	
	/// <summary>
	/// Same flags as an ordinary turn; the given name is sent as PlayerNext.
	/// </summary>
	public void UploadGameInstanceInProgressAndPopScene(MemoryStream mpGameFileStream, string miscData, string playerName, string turnNum, SceneOrchestrator sceneOrchestrator, string baseScreenForDisplayingResultsPopup)
	{
		SceneOrchestratorScriptRef.AddWorldMapConnectingToPBEMOverlay();
		
		UploadGameInstanceAndPopSceneInner(_lastDonwloadedGameInstanceID, playerName, turnNum, "0", mpGameFileStream, miscData, string.Empty, "0", sceneOrchestrator, baseScreenForDisplayingResultsPopup);
	}
	
	/// <summary>
	/// Marks the game over and resigned: GameOver "1", no winning side, Resigned "1".
	/// </summary>
	public void UploadGameInstanceResignedGameAndPopScene(MemoryStream mpGameFileStream, string miscData, string opponentName, string turnNum, SceneOrchestrator sceneOrchestrator, string baseScreenForDisplayingResultsPopup)
	{
		SceneOrchestratorScriptRef.AddWorldMapConnectingToPBEMOverlay();
		
		UploadGameInstanceAndPopSceneInner(_lastDonwloadedGameInstanceID, opponentName, turnNum, "1", mpGameFileStream, miscData, string.Empty, "1", sceneOrchestrator, baseScreenForDisplayingResultsPopup);
	}
	
	/// <summary>
	/// Marks the game over with a winner: GameOver "1", the given WinningSide, Resigned "0".
	/// </summary>
	public void UploadGameInstanceWinningGameAndPopScene(MemoryStream mpGameFileStream, string miscData, string opponentName, string turnNum, string winningPlayerSide, SceneOrchestrator sceneOrchestrator, string baseScreenForDisplayingResultsPopup)
	{
		SceneOrchestratorScriptRef.AddWorldMapConnectingToPBEMOverlay();
		
		UploadGameInstanceAndPopSceneInner(_lastDonwloadedGameInstanceID, opponentName, turnNum, "1", mpGameFileStream, miscData, winningPlayerSide, "0", sceneOrchestrator, baseScreenForDisplayingResultsPopup);
	}

	/// <summary>
	/// Replays the arguments saved by the last UploadGameInstanceAndPopSceneInner call. At least
	/// one upload must have run first, because the saved parameters are null until then.
	/// </summary>
	public void UploadGameInstanceRetryLastUpload(GameWorld gameWorld)
	{
		SceneOrchestratorScriptRef.AddWorldMapConnectingToPBEMOverlay();

		// The saved MemoryStream is the same object as before; Inner rewinds it to position 0, so
		// it can be read again in full.
		UploadGameInstanceAndPopSceneInner(_lastUploadGameInstanceAndPopSceneInnerParams.InstanceID, _lastUploadGameInstanceAndPopSceneInnerParams.PlayerNext, _lastUploadGameInstanceAndPopSceneInnerParams.TurnNum, _lastUploadGameInstanceAndPopSceneInnerParams.GameOver, _lastUploadGameInstanceAndPopSceneInnerParams.MPGameFileStream, _lastUploadGameInstanceAndPopSceneInnerParams.MiscData, _lastUploadGameInstanceAndPopSceneInnerParams.WinningSide, _lastUploadGameInstanceAndPopSceneInnerParams.Resigned, _lastUploadGameInstanceAndPopSceneInnerParams.SceneOrchestrator, _lastUploadGameInstanceAndPopSceneInnerParams.BaseScreenForDisplayingResultsPopup);
	}

	/// <summary>
	/// Saves its arguments for a retry, rewinds and reads the whole stream, and compresses it only
	/// when it is non-empty. It then builds the query and posts the compressed body, or sends no
	/// body when there is nothing to upload. The result goes to
	/// sceneOrchestrator.MultiplayerUploadComplete rather than to an observer.
	/// </summary>
	public void UploadGameInstanceAndPopSceneInner(string instanceID, string playerNext, string turnNum, string gameOver, MemoryStream mpGameFileStream, string miscData, string winningSide, string resigned, SceneOrchestrator sceneOrchestrator, string baseScreenForDisplayingResultsPopup)
	{
		// Keep track of last upload game parameters so that the player can retry via the UI
		_lastUploadGameInstanceAndPopSceneInnerParams = new UploadGameInstanceAndPopSceneInnerParams(instanceID, playerNext, turnNum, gameOver, mpGameFileStream, miscData, winningSide, resigned, sceneOrchestrator, baseScreenForDisplayingResultsPopup);
	
		// Reset file pos
		_lastUploadGameInstanceAndPopSceneInnerParams.MPGameFileStream.Position = 0;

		// Set up and call backend resource
		WWWForm wwwForm;
		// The headers carry the session cookie captured at authentication.
		Hashtable wwwFormHeaders;
		string uri;
		GetWWWFormWithRequiredHeadersAndBaseURI("upload_instance.php?", out wwwForm, out wwwFormHeaders, out uri);

		// Prepare game's binary file for upload
		byte[] buffer = new byte[mpGameFileStream.Length];
		// The stream was rewound just above, so this reads from its start even if the stream was
		// read before, as happens on a retry.
		mpGameFileStream.Read(buffer, 0, (int)mpGameFileStream.Length);
		byte[] compressedBuffer = null; 
		uint crc = 0;
		
		// An empty stream skips compression, so compressedBuffer stays null and crc stays 0.
		if (buffer.Length > 0)
		{
			compressedBuffer = global::CLZF.Compress(buffer);
			crc = DamienG.Security.Cryptography.Crc32.Compute(compressedBuffer);
		}

		// Prepare remainder of server request
		uri += "InstanceID=" + instanceID;		
		// PlayerNext names the player whose turn follows this upload.
		uri += "&PlayerNext=" + playerNext;

		// Mise en place des données propre au multijoueur
		byte[] miscDataBuffer = Encoding.UTF8.GetBytes(miscData);
		// The CRC covers the raw UTF-8 misc data, before escaping, in the same way as the
		// challenge methods.
		uint miscDataCRC32 = DamienG.Security.Cryptography.Crc32.Compute(miscDataBuffer);
		
		miscData = EscapeString(miscData);
		
		uri += "&MiscData=" + miscData;
		uri += "&MiscDataCRC32=" + miscDataCRC32;
		uri += "&TurnNum=" + turnNum;	// What turn number is the game currently ending on
		uri += "&GameOver=" + gameOver;	// Is the game over?
		uri += "&Resigned=" + resigned; // Did the current player resign?
		// The WinningSide parameter is sent only by the winning-game wrapper; the others pass an
		// empty string.
		if (!winningSide.Equals(string.Empty))
			uri += "&WinningSide=" + winningSide;
		// FileSize and CRC32 appear only when a body will be posted, so an empty save sends
		// neither.
		if (compressedBuffer != null && compressedBuffer.Length > 0)
		{
			uri += "&FileSize=" + compressedBuffer.Length.ToString();
			uri += "&CRC32=" + crc.ToString();
		}

		byte[] dataBuffer = wwwForm.data;
		dataBuffer = compressedBuffer;

		Debug.Log("Sending URI: " + uri);

		// Send request
		WWW www;
		// With no compressed data, the request goes without a body.
		if (compressedBuffer != null && compressedBuffer.Length > 0)
			www = new WWW(uri, dataBuffer, wwwFormHeaders);
		else
			www = new WWW(uri, null, wwwFormHeaders);

		// The connecting overlay is still shown at this point; the coroutine removes it.
		StartCoroutine(WaitForUploadGameInstance(www, sceneOrchestrator, baseScreenForDisplayingResultsPopup));
    }

	/// <summary>
	/// Decompresses CLZF data and returns the raw bytes, together with a string built from them one
	/// character per byte.
	/// </summary>
	public byte[] DecompressDownloadedInstanceContents(byte[] downloadedInstanceContentsAsBytes, out string decompressedDownloadedInstanceAsString)
	{
		byte[] decompressedContents = global::CLZF.Decompress(downloadedInstanceContentsAsBytes);

		// Each byte is turned into one character
		char[] decompressedChars = new char[decompressedContents.Length];
		// The bytes are not decoded as UTF-8; for example, 0xC3 0xA9 become the two characters
		// U+00C3 and U+00A9 rather than one accented letter.
		for (int i = 0; i < decompressedContents.Length; i++)
			decompressedChars[i] = (char)decompressedContents[i];

		decompressedDownloadedInstanceAsString = new string(decompressedChars);
		// Callers that need the exact binary content use the returned array rather than the
		// string.
		return decompressedContents;
	}
    #endregion




    #region Callback events upon web call return

    // Please refer to http://docs.unity3d.com/Documentation/Manual/Coroutines.html
    private IEnumerator WaitForSerialExchange(WWW serialExchangeWWW, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		// Wait for download to complete
		yield return serialExchangeWWW;
		
		// A null error only means the transport succeeded; an error code in the body is still
		// checked by CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage.
		if (serialExchangeWWW.error == null)
		{
			Debug.Log("WWW OK!: " + serialExchangeWWW.text);
			// The final argument true makes NotifyResults parse the body for an ErrorCode.
			CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage(serialExchangeWWW, pbemObserver, "serial_information", baseScreenForDisplayingErrorPopup, true);
		}
		else
		{
			Debug.LogError("WWW Error: " + serialExchangeWWW.error);
			// On a transport failure the observer is called only through the popup's OK button.
			ReportWWWError(serialExchangeWWW.error, pbemObserver, baseScreenForDisplayingErrorPopup);
		}
	}
	
	private IEnumerator WaitForRegisterUser(WWW registerUserWWW, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		// Wait for download to complete
		yield return registerUserWWW;
		
		// Same success and failure split as the other request coroutines; the success reply is
		// tagged "register".
		if (registerUserWWW.error == null)
		{
			Debug.Log("WWW OK!: " + registerUserWWW.text);
			CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage(registerUserWWW, pbemObserver, "register", baseScreenForDisplayingErrorPopup, true);
		}
		else
		{
			Debug.LogError("WWW Error: " + registerUserWWW.error);
			ReportWWWError(registerUserWWW.error, pbemObserver, baseScreenForDisplayingErrorPopup);
		}
	}
	
	private IEnumerator WaitForAuthentication(WWW authenticationWWW, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		// Wait for download to complete
		yield return authenticationWWW;

		// A transport failure leaves any existing cookie untouched.
		if (authenticationWWW.error == null)
		{
			Debug.Log("WWW OK!: " + authenticationWWW.data);
			
			// Built only to test the code before the cookie is captured; the callback below builds
			// its own copy from the same response.
			NotifyResults notifyResults = new NotifyResults(authenticationWWW, true);
			if (notifyResults.LastErrorCode == (int)WWWErrorCodeT.Success)
			{
				// Keep player cookie
				string cookieTmp = authenticationWWW.responseHeaders["SET-COOKIE"];
				// For "sid=abc; path=/" this keeps "sid=abc"; the next two lines split it into
				// name "sid" and value "abc".
				cookieTmp = cookieTmp.Split(';')[0];
				_cookieName = cookieTmp.Split('=')[0];
				// Only the text between the first and the second "=" is kept as the value.
				_cookie = cookieTmp.Split('=')[1];
			}
				
			// Runs whether or not a cookie was captured; a non-zero code reaches the observer
			// through PBEMNotifyReturnCodeNonZero and an error popup.
			CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage(authenticationWWW, pbemObserver, "auth", baseScreenForDisplayingErrorPopup, true);
		}
		else
		{
			Debug.LogError("WWW Error: " + authenticationWWW.error);
			ReportWWWError(authenticationWWW.error, pbemObserver, baseScreenForDisplayingErrorPopup);
		}
	}

    /// <summary>
    /// Reports the issue reply under "issue_challenge", or the transport error through a popup.
    /// </summary>
    private IEnumerator WaitForIssueChallenge(WWW issueChallengeWWW, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		// Wait for download to complete
		yield return issueChallengeWWW;
		
		if (issueChallengeWWW.error == null)
		{
			Debug.Log("WWW OK!: " + issueChallengeWWW.text);
			CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage(issueChallengeWWW, pbemObserver, "issue_challenge", baseScreenForDisplayingErrorPopup, true);
		}
		else
		{
			Debug.LogError("WWW Error: " + issueChallengeWWW.error);
			ReportWWWError(issueChallengeWWW.error, pbemObserver, baseScreenForDisplayingErrorPopup);
		}
	}
	
	/// <summary>
	/// Reports the challenge list under "list_challenges"; the observer parses it afterwards.
	/// </summary>
	private IEnumerator WaitForListChallenges(WWW listChallengesWWW, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		// Wait for download to complete
		yield return listChallengesWWW;
		
		if (listChallengesWWW.error == null)
		{
			Debug.Log("WWW OK!: " + listChallengesWWW.text);
			CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage(listChallengesWWW, pbemObserver, "list_challenges", baseScreenForDisplayingErrorPopup, true);
		}
		else
		{
			Debug.LogError("WWW Error: " + listChallengesWWW.error);
			ReportWWWError(listChallengesWWW.error, pbemObserver, baseScreenForDisplayingErrorPopup);
		}
	}
	
	/// <summary>
	/// Reports the cancellation result under "cancel_challenge".
	/// </summary>
	private IEnumerator WaitForCancelChallenge(WWW cancelChallengeWWW, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		// Wait for download to complete
		yield return cancelChallengeWWW;
		
		if (cancelChallengeWWW.error == null)
		{
			Debug.Log("WWW OK!: " + cancelChallengeWWW.text);
			
			// Notify observer of result
			CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage(cancelChallengeWWW, pbemObserver, "cancel_challenge", baseScreenForDisplayingErrorPopup, true);
		}
		else
		{
			Debug.LogError("WWW Error: " + cancelChallengeWWW.error);
			ReportWWWError(cancelChallengeWWW.error, pbemObserver, baseScreenForDisplayingErrorPopup);
		}
	}
	
	/// <summary>
	/// Reports the password check under "check_challenge_password".
	/// </summary>
	private IEnumerator WaitForCheckChallengePassword(WWW checkChallengePasswordWWW, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		// Wait for download to complete
		yield return checkChallengePasswordWWW;
		
		if (checkChallengePasswordWWW.error == null)
		{
			Debug.Log("WWW OK!: " + checkChallengePasswordWWW.text);
			
			// Notify observer of result
			CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage(checkChallengePasswordWWW, pbemObserver, "check_challenge_password", baseScreenForDisplayingErrorPopup, true);
		}
		else
		{
			Debug.LogError("WWW Error: " + checkChallengePasswordWWW.error);
			// Also forgets the last downloaded instance, so the upload wrappers would then send an
			// empty InstanceID.
			_lastDonwloadedGameInstanceID = string.Empty;
			
			ReportWWWError(checkChallengePasswordWWW.error, pbemObserver, baseScreenForDisplayingErrorPopup);
		}
	}

	/// <summary>
	/// Reports the accept reply under "accept_challenge"; GetAcceptedChallengeInstanceID can then
	/// read the instance ID from it.
	/// </summary>
	private IEnumerator WaitForAcceptChallenge(WWW acceptChallengeWWW, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		// Wait for download to complete
		yield return acceptChallengeWWW;

		if (acceptChallengeWWW.error == null)
		{
			Debug.Log("WWW OK!: " + acceptChallengeWWW.text);
			
			// Notify observer of result
			CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage(acceptChallengeWWW, pbemObserver, "accept_challenge", baseScreenForDisplayingErrorPopup, true);
		}
		else
		{
			Debug.LogError("WWW Error: " + acceptChallengeWWW.error);
			ReportWWWError(acceptChallengeWWW.error, pbemObserver, baseScreenForDisplayingErrorPopup);
		}
	}

	/// <summary>
	/// Reports the games list under "games_list".
	/// </summary>
	private IEnumerator WaitForListGamesInProgress(WWW gamesInProgressWWW, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		// Wait for download to complete
		yield return gamesInProgressWWW;
		
		if (gamesInProgressWWW.error == null)
		{
			Debug.Log("WWW OK!: " + gamesInProgressWWW.text);
			
			// Notify observer of result
			CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage(gamesInProgressWWW, pbemObserver, "games_list", baseScreenForDisplayingErrorPopup, true);
		}
		else
		{
			Debug.LogError("WWW Error: " + gamesInProgressWWW.error);
			ReportWWWError(gamesInProgressWWW.error, pbemObserver, baseScreenForDisplayingErrorPopup);
		}
	}

	/// <summary>
	/// On success, changes the overlay message, records the instance ID and waits so the overlay
	/// can be drawn before the observer loads the game. On failure it clears the recorded ID.
	/// </summary>
	private IEnumerator WaitForDownloadGameInstance(WWW downloadGameInstanceWWW, string instanceID, PBEMObserver pbemObserver, MPOverlayBase mpOverlayBase, string baseScreenForDisplayingErrorPopup)
	{
		// Wait for download to complete
		yield return downloadGameInstanceWWW;

		if (downloadGameInstanceWWW.error == null)
		{
			// The overlay changes before any of the waits, so the new message is what gets drawn.
			mpOverlayBase.OverrideProcessingOverlayMessage("Loading Game...");

			Debug.Log("WWW OK!: " + downloadGameInstanceWWW.text);
			// Recorded before the observer runs, so an upload started from within the notification
			// already targets this instance.
			_lastDonwloadedGameInstanceID = instanceID;
			
			// Let the Processing Overlay be rendered before the world is loaded
			yield return new WaitForEndOfFrame();
			// Half a second between two end-of-frame waits, so at least one frame is drawn with
			// the new message.
			yield return new WaitForSeconds(0.5f);
			yield return new WaitForEndOfFrame();
			
			// Notify observer of result
			CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage(downloadGameInstanceWWW, pbemObserver, "download_instance", baseScreenForDisplayingErrorPopup, false);
		}
		else
		{
			Debug.LogError("WWW Error: " + downloadGameInstanceWWW.error);
			_lastDonwloadedGameInstanceID = string.Empty;
			
			ReportWWWError(downloadGameInstanceWWW.error, pbemObserver, baseScreenForDisplayingErrorPopup);
		}
	}
	
	/// <summary>
	/// Always removes the connecting overlay, then hands a NotifyResults to
	/// MultiplayerUploadComplete on both paths, so the orchestrator decides about success and
	/// retry.
	/// </summary>
	private IEnumerator WaitForUploadGameInstance(WWW uploadGameInstanceWWW, SceneOrchestrator sceneOrchestrator, string baseScreenForDisplayingResultsPopup)
	{
		// Wait for download to complete
		yield return uploadGameInstanceWWW;

		// Runs before the error check, so the overlay is removed whether or not the request
		// succeeded.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		if (uploadGameInstanceWWW.error == null)
		{
			Debug.Log("WWW OK!: " + uploadGameInstanceWWW.text);

			// Parsed with true, so a server error code in the body becomes LastErrorCode for the
			// orchestrator.
			NotifyResults notifyResults = new NotifyResults(uploadGameInstanceWWW, true);
			sceneOrchestrator.MultiplayerUploadComplete(notifyResults, this, baseScreenForDisplayingResultsPopup, _gameWorld);
		}
		else
		{
			Debug.LogError("WWW Error: " + uploadGameInstanceWWW.error);
			// Called with a null observer, so no popup appears here; the failure is reported only
			// through the NotifyResults built next.
			ReportWWWError(uploadGameInstanceWWW.error, null, baseScreenForDisplayingResultsPopup);
			// The failure is offered for a retry, like an error code returned by the server.
			NotifyResults notifyResults = new NotifyResults(uploadGameInstanceWWW, false);
			// With parsing off the code would default to Success, so it is forced to GeneralError
			// and the message is replaced with the transport error text.
			notifyResults.LastErrorCode = (int)WWWErrorCodeT.GeneralError;
			notifyResults.LastErrorCodeString = "There's been a problem when attempting to contact the server.\nError returned: " + uploadGameInstanceWWW.error;
			sceneOrchestrator.MultiplayerUploadComplete(notifyResults, this, baseScreenForDisplayingResultsPopup, _gameWorld);
		}
	}
	#endregion

	#region Helper methods

	/// <summary>
	/// Shows a popup only when an observer is given; its OK button calls the observer's
	/// PBEMNotifyOnWWWErrorPopupOKButtonClicked.
	/// </summary>
	private void ReportWWWError(string wwwError, PBEMObserver pbemObserver, string baseScreenForDisplayingErrorPopup)
	{
		if (pbemObserver != null)
		{
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(baseScreenForDisplayingErrorPopup, "Error", "There's been a problem when attempting to contact the server.\nError returned: " + wwwError, new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(pbemObserver.PBEMNotifyOnWWWErrorPopupOKButtonClicked), true);
        }
	}

	/// <summary>
	/// Tags a success with issuedCommand so one observer can tell its replies apart. On a non-zero
	/// code it calls PBEMNotifyReturnCodeNonZero at once, then shows the mapped message in a popup
	/// whose OK button calls PBEMNotifyOnWWWOKReturnCodeNonZero. The observer must be non-null on
	/// both paths.
	/// </summary>
	private void CallbackPBEMNotifyOnSuccessOrDisplayErrorMessage(WWW www, PBEMObserver pbemObserver, string issuedCommand, string baseScreenForDisplayingErrorPopup, bool parseWWWTextWhenCreatingNotifyResults = true)
	{
		NotifyResults notifyResults = new NotifyResults(www, parseWWWTextWhenCreatingNotifyResults);

		if (notifyResults.LastErrorCode == (int)WWWErrorCodeT.Success)
		{
			pbemObserver.PBEMNotify(issuedCommand, notifyResults);
		}
		else
		{
            pbemObserver.PBEMNotifyReturnCodeNonZero(notifyResults);
			// The popup text is the message NotifyResults mapped from the error code.
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(baseScreenForDisplayingErrorPopup, "Error", notifyResults.LastErrorCodeString, new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(pbemObserver.PBEMNotifyOnWWWOKReturnCodeNonZero), true);
		}
	}

	private void OnErrorOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}

	// Fill the WWWForm with required headers and retrieve the base URI
	private void GetWWWFormWithRequiredHeadersAndBaseURI(string scriptName, out WWWForm wwwForm, out Hashtable wwwFormHeaders, out string baseURI)
	{
		// A new form per request, so headers from one request never leak into another.
		wwwForm = new WWWForm();
		wwwFormHeaders = wwwForm.headers;
		byte[] dataBuffer = wwwForm.data;
		wwwFormHeaders.Add("User-Agent", "SPM PBEM2++");
		// Before authentication both fields are null, and the header becomes just "=".
		wwwFormHeaders.Add("Cookie", _cookieName + "=" + _cookie);
		// The script name is appended as given, including any "?" the caller has put on it.
		baseURI = URIPrefix + scriptName;
	}

	private string EscapeString(string s)
	{
		s = WWW.EscapeURL(s);
		return s.Replace("+", "%20");
	}

	// Hide password values before a URI is written to the log
	private string RedactPasswordsForLog(string uri)
	{
		// The match is case-insensitive and runs up to the next "&", so
		// "&ChallengePassword=abc&x=1" becomes "&ChallengePassword=***&x=1".
		return Regex.Replace(uri, "(password=)[^&]*", "$1***", RegexOptions.IgnoreCase);
	}

	/// <summary>
	/// Strips the first and last characters, the quotes left by JSON ToString; for example
	/// "\"abc\"" becomes "abc".
	/// </summary>
	private string CleanupMiscData(string miscData)
	{
		// Values of two characters or fewer, such as an empty quoted string, are returned
		// unchanged.
		if (miscData.Length > 2)
		{
			miscData = miscData.Remove(0,1);
			miscData = miscData.Remove(miscData.Length-1);
		}

		return miscData;
	}
	#endregion
	#region Nested types

	/// <summary>
	/// Wraps a finished WWW response with its text, bytes, transport error and a server error code
	/// with a readable message. With parsing off the code stays Success, which suits binary
	/// downloads.
	/// </summary>
	public class NotifyResults
	{
		public string WWWText;
		public byte[] WWWTextAsBytesArray;
		public string WWWError;
		public int LastErrorCode;
		public string LastErrorCodeString;

		/// <summary>
		/// When parsing is requested, the code comes from the first of four sources that applies: a
		/// top-level ErrorCode, the first array element's ErrorCode, the whole body as an integer,
		/// otherwise Success.
		/// </summary>
		public NotifyResults(WWW www, bool parseWWWText)
		{
			// Extract details from the returned web object
			WWWText = www.text;
			WWWTextAsBytesArray = www.bytes;
			WWWError = www.error;

			// Set defaults
			LastErrorCode = (int)WWWErrorCodeT.Success;

			// Parse the text of the response in search of a potential error code
			// NOTE: Parsing WWWText is not mandatory, since we may use this class' wrapper
			//       just to fetch details such as the list of available games
			//       hence the second parameter of the constructor
			if (parseWWWText)
			{
				// WWW text response in JSON format, but this is not always available
				JSONNode jsonNode = JSON.Parse(www.text);
				// Only a parse that returns a node is searched for ErrorCode keys; the else branch
				// handles text that does not parse.
				if (jsonNode != null)
				{
					JSONNode errorCodeNode = jsonNode["ErrorCode"];
					// An object such as {"ErrorCode":"7"} sets the code to 7; int.Parse throws if
					// the value is not numeric.
					if (errorCodeNode != null)
					{
						LastErrorCode = int.Parse(errorCodeNode);
					}
					else
					{
						// Covers array replies whose first element carries the code.
						JSONNode errorCodeNode2 = jsonNode[0]["ErrorCode"];
						if (errorCodeNode2 != null) // Response as follows when the list of available games is parsed: [{"ErrorCode":"0"}]
						{
							LastErrorCode = int.Parse(errorCodeNode2);
						}
					}
				}
				else
				{
					// When a WWW response is not in JSON format, make sure it's possible to extract a well-known value out of it as a string
					int errorCode;
					// A bare numeric body such as "7" sets the code to 7.
					if (int.TryParse(www.text, out errorCode))
					{
						LastErrorCode = errorCode;
					}
					else
					{
						// Any other non-numeric text counts as success, so an unexpected body does
						// not show an error popup.
						LastErrorCode = (int)WWWErrorCodeT.Success;
					}
				}
			}

			// Maps the code to the text shown in the error popup; Success maps to an empty string.
			switch (LastErrorCode)
			{
				case (int)WWWErrorCodeT.Success: LastErrorCodeString = string.Empty; break;
				case (int)WWWErrorCodeT.MissingParameters: LastErrorCodeString = "Client has not sent enough data - some parameters are missing. Please try again."; break;
				case (int)WWWErrorCodeT.BlackList: LastErrorCodeString = "This serial number is black listed and cannot be used."; break;
				case (int)WWWErrorCodeT.InvalidSerial: LastErrorCodeString = "This serial number is invalid"; break;
				case (int)WWWErrorCodeT.SerialRegisteredToOtherUser: LastErrorCodeString = "This serial number is registered to another user"; break;
				case (int)WWWErrorCodeT.UnknownSerial: LastErrorCodeString = "This serial number has not been registered. You will now be redirected to the registration/account creation screen."; break;
				case (int)WWWErrorCodeT.NotLoggedIn: LastErrorCodeString = "Sorry - you are not logged in. Please login and try again."; break;
				case (int)WWWErrorCodeT.UsernameIsAlreadyInUse: LastErrorCodeString = "That username is already in use."; break;
				case (int)WWWErrorCodeT.UsernamePasswordDontMatch: LastErrorCodeString = "The username & password do not match."; break;
				case (int)WWWErrorCodeT.AccountNotActive: LastErrorCodeString = "Sorry - your account has not been activated."; break;
				case (int)WWWErrorCodeT.NoSerialForProduct: LastErrorCodeString = "This serial number is not registered to your account."; break;
				case (int)WWWErrorCodeT.MultipleSerialsForProduct: LastErrorCodeString = "You have multiple serials registered for this game."; break;
				case (int)WWWErrorCodeT.EmailIsAlreadyRegistered: LastErrorCodeString = "That e-mail address is already registered to another account."; break;
				case (int)WWWErrorCodeT.InvalidEmail: LastErrorCodeString = "This is not a valid e-mail address. Please check and try again."; break;
				case (int)WWWErrorCodeT.InvalidPassword: LastErrorCodeString = "Password too short (password must be between 4-16 characters)."; break;
				case (int)WWWErrorCodeT.GeneralError: LastErrorCodeString = "General Error - please try again."; break;
				case (int)WWWErrorCodeT.GameURLMissing: LastErrorCodeString = "No game URL was specified by the client. Please contact the administrator."; break;
				case (int)WWWErrorCodeT.UnknownProductId: LastErrorCodeString = "This Game URL does not exist on the server. Please contact the administrator."; break;
				case (int)WWWErrorCodeT.PBEMNotActive: LastErrorCodeString = "The PBEM service is currently disabled for this game."; break;
				case (int)WWWErrorCodeT.NotYourTurn: LastErrorCodeString = "It is not your turn in this game. Please contact support."; break;
				case (int)WWWErrorCodeT.IPLockoutForTenMinutes: LastErrorCodeString = "Your IP address has been locked out for 10 minutes."; break;
				case (int)WWWErrorCodeT.TooManyOpenChallenges: LastErrorCodeString = "Cannot create challenge - you already have too many open challenges."; break;
				case (int)WWWErrorCodeT.ChallengeLimitPerDay: LastErrorCodeString = "Cannot accept challenge - you have already accepted the maximum number of challenges today."; break;
				case (int)WWWErrorCodeT.GameLimitReached: LastErrorCodeString = "Cannot create challenge - you already have the maximum number of games in progress."; break;
				case (int)WWWErrorCodeT.GameAlreadyStarted: LastErrorCodeString = "This challenge is not available - the game has already started."; break;
				case (int)WWWErrorCodeT.NotYourGame: LastErrorCodeString = "You are not a player in this game."; break;
				case (int)WWWErrorCodeT.GameAlreadyCompleted: LastErrorCodeString = "This game is already complete."; break;
				case (int)WWWErrorCodeT.CannotClaimOpponentHasPlayedTooRecently: LastErrorCodeString = "You cannot claim a game if your opponent has moved recently."; break;
				case (int)WWWErrorCodeT.GameNotYetCompleted: LastErrorCodeString = "This game is not complete."; break;
				case (int)WWWErrorCodeT.CannotNotifyOpponentByEmail: LastErrorCodeString = "Sorry we were unable to notify your opponent by e-mail it was their turn. It could be because they have entered their email address incorrectly. Don't worry though, everything in your game is working fine!"; break;
				case (int)WWWErrorCodeT.IncorrectPassword: LastErrorCodeString = "The password you entered is incorrect. Please try again."; break;
				case (int)WWWErrorCodeT.InvalidPasswordLength: LastErrorCodeString = "Password too long (password must be between 4-16 characters)."; break;
				case (int)WWWErrorCodeT.FileSizeError: LastErrorCodeString = "File transfer failed - files size did not match. Please try again."; break;
				case (int)WWWErrorCodeT.CookieCorrupted: LastErrorCodeString = "Your cookie is corrupted. Please log out and then and log in."; break;
				case (int)WWWErrorCodeT.FileWriteFailedOnServer: LastErrorCodeString = "The server failed to write the file."; break;
				case (int)WWWErrorCodeT.FileSizeTooLarge: LastErrorCodeString = "The file is too large. Developer must reduce the file size of saved games."; break;
				case (int)WWWErrorCodeT.InsufficientDataSpace: LastErrorCodeString = "There is not enough room in your personal area to upload this data."; break;
				case (int)WWWErrorCodeT.Crc32CheckFailed: LastErrorCodeString = "Upload failed - CRC check did not validate data. Please retry."; break;
				case (int)WWWErrorCodeT.Crc32ServerCheckFailed: LastErrorCodeString = "Server write failed - CRC check did not validate data. Please retry."; break;
				case (int)WWWErrorCodeT.DataFileWriteFailed: LastErrorCodeString = "The server failed to write the file."; break;
				case (int)WWWErrorCodeT.PrivateMessageServerCheckFailed: LastErrorCodeString = "Server write failed - CRC check did not validate data. Please retry."; break;
				case (int)WWWErrorCodeT.MessageIsPrivate: LastErrorCodeString = "This is a private message which you do have access to."; break;
				case (int)WWWErrorCodeT.CookieMissing: LastErrorCodeString = "The authorisation cookie is missing. Please retry."; break;
				case (int)WWWErrorCodeT.TooManyCustomParameters: LastErrorCodeString = "Too many custom parameters."; break;
				case (int)WWWErrorCodeT.GameIsFull: LastErrorCodeString = "This game is already full."; break;
				case (int)WWWErrorCodeT.UnsupportedPlayerSide: LastErrorCodeString = "Wrong Side number. (not used)."; break;
				case (int)WWWErrorCodeT.InstanceIsLocked: LastErrorCodeString = "The Instance is locked."; break;
				// Codes with no case keep their number in the message; for example 999 gives
				// "Unknown error code: 999.".
				default: LastErrorCodeString = "Unknown error code: " + LastErrorCode + "."; break;
			}
		}
    }

    /// <summary>
    /// One row of the challenge list; GameMode, OpposingFaction and Comments are split out of
    /// MiscData rather than read as JSON fields.
    /// </summary>
    public class AvailableChallengeEntry
	{
		public int ChallengeID;
		public bool PrivateChallenge;
		public string ChallengerName;
		public string GameName;
		public string GameMode;
		public SpaceAgencyT OpposingFaction;
		public string Timestamp;
		public string MiscData;
		public long MiscDataCRC32;
		public string Comments;
    }

    /// <summary>
    /// One row of the games list; GameMode and TurnSpaceAgency are derived from MiscData and
    /// TurnSide rather than read directly.
    /// </summary>
    public class GameInProgress
    {
        public int ChallengeID;
		public int InstanceID;
		public string Status;
		public string GameName;
		public string StartDate;
		public string LastChangeDate;
		public string LastTurnSide;
		public string LastTurnDate;
		public int TurnSide;
		public int TurnNum;
		public string TurnPlayer;
		public string LastMovePlayer;
		public string LastDownloadDate;
		public string LastUploadDate;
		public string MiscData;
		public long MiscDataCRC32;
		public int FileSize;
		public long CRC32;
		public bool GameOver;
		public string WinningSide;
		public string GameOverDate;
		
		public string GameMode;
		public SpaceAgencyT TurnSpaceAgency;
    }

    /// <summary>
    /// A snapshot of the arguments to UploadGameInstanceAndPopSceneInner. It holds a reference to
    /// the same MemoryStream, which must stay open while a retry is still possible, because the
    /// retry rewinds and reads it again.
    /// </summary>
    private class UploadGameInstanceAndPopSceneInnerParams
	{
		public string InstanceID;
		public string PlayerNext;
		public string TurnNum;
		public string GameOver;
		public MemoryStream MPGameFileStream;
		public string MiscData;
		public string WinningSide;
		public string Resigned;
		public SceneOrchestrator SceneOrchestrator;
		public string BaseScreenForDisplayingResultsPopup;

		public UploadGameInstanceAndPopSceneInnerParams(string instanceID, string playerNext, string turnNum, string gameOver, MemoryStream mpGameFileStream, string miscData, string winningSide, string resigned, SceneOrchestrator sceneOrchestrator, string baseScreenForDisplayingResultsPopup)
		{
			InstanceID = instanceID;
			PlayerNext = playerNext;
			TurnNum = turnNum;
			GameOver = gameOver;
			MPGameFileStream = mpGameFileStream;
			MiscData = miscData;
			WinningSide = winningSide;
			Resigned = resigned;
			SceneOrchestrator = sceneOrchestrator;
			BaseScreenForDisplayingResultsPopup = baseScreenForDisplayingResultsPopup;
		}
	}
	#endregion // Nested types
    /// <summary>
    /// Replaced at the start of every upload and null until the first one;
    /// UploadGameInstanceRetryLastUpload reads it.
    /// </summary>
    private PBEMManager.UploadGameInstanceAndPopSceneInnerParams _lastUploadGameInstanceAndPopSceneInnerParams;
}
