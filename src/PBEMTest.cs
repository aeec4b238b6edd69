/*
 * A Unity test panel that drives a play-by-email game server over HTTP: serial exchange, login,
 * account registration, issuing, accepting, cancelling, listing and leaving challenges, listing
 * games in progress, and uploading or downloading game instances. Each button in DisplayOptions
 * calls a request method, which builds a query-string URI from the current text-field contents,
 * starts a WWW request and hands it to a matching WaitFor coroutine. That coroutine writes the
 * reply or error into a scrolling text log drawn by OnGUI. Authentication stores the session
 * cookie from the server's reply, and GetWWWFormWithRequiredHeadersAndBaseURI attaches it to every
 * later request, so a successful login must come first for session-bound calls.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Immediate-mode GUI component: all of its widgets are redrawn on every OnGUI call, and its
/// request methods run only when a button reports a click.
/// </summary>
public class PBEMTest : MonoBehaviour
{
	/// <summary>
	/// Every button and text field shares this 150 by 25 pixel size.
	/// </summary>
	private const int WidgetWidth = 150;
	private const int WidgetHeight = 25;
	
	/// <summary>
	/// Origin and spacing of the widget grid; GetWidgetX and GetWidgetY turn a column or row index
	/// into pixels from these values.
	/// </summary>
	private const int WidgetsXFirstColumn = 25;
	private const int WidgetsYFirstRow = 650;
	private const int WidgetsColumnSeparation = 15;
	private const int WidgetsRowSeparations = 5;
	
	/// <summary>
	/// Column index for each feature group. Groups that share an index, such as serial exchange and
	/// authentication in column 1, sit in different rows of the same column.
	/// </summary>
	private const int ClearOutputColumn = 0;
	private const int SerialExchangeColumn = 1;
	private const int AuthenticationColumn = 1;
	private const int RegisterSerialAndAccountColumn = 2;
	private const int IssueChallengeColumn = 3;
	private const int CancelChallengeColumn = 3;
	private const int AcceptChallangeColumn = 4;
	private const int ListChallengesColumn = 5;
	private const int GamesInProgressColumn = 5;
	private const int UploadGameInstanceColumn = 6;
	private const int DownloadGameInstanceColumn = 7;
	
	/// <summary>
	/// Session cookie name and value parsed from the authentication reply; both stay null until a
	/// login succeeds.
	/// </summary>
	private string _cookie;
	private string _cookieName;
	
	/// <summary>
	/// Set to true once an authentication reply has been parsed into the cookie fields.
	/// </summary>
	private bool _authenticationComplete = false;
	
	/// <summary>
	/// Scroll position of the output log; AddOutputLine resets its y to infinity so the view
	/// follows the newest line.
	/// </summary>
	private	Vector2 _scrollViewVector = Vector2.zero;
	
	/// <summary>
	/// Accumulated log text shown in the scroll view, one line per AddOutputLine call.
	/// </summary>
	private string _output = string.Empty;
	
	/// <summary>
	/// Backing strings for the text fields. Each starts with its own label as placeholder text, and
	/// that placeholder is what gets sent if the field is not edited before its button is pressed.
	/// </summary>
	private	string _serialExchangeSerialNumberTextFieldContents = "Serial #";
	
	private	string _authenticationSerialNumberTextFieldContents = "Serial #";
	private	string _authenticationLoginTextFieldContents = "Login";
	private	string _authenticationPasswordTextFieldContents = "Password";
	
	private string _registerSerialAndAccountSerialNumberTextFieldContents  = "Serial #";
	private string _registerSerialAndAccountLoginTextFieldContents = "Login";
	private string _registerSerialAndAccountPasswordTextFieldContents = "Password";
	private string _registerSerialAndAccountConfirmPasswordTextFieldContents = "Password";
	private string _registerSerialAndAccountEMailTextFieldContents = "E-Mail";
	
	private	string _issueChallengeGameNameTextFieldContents = "Game Name";
	private	string _issueChallengeChallengerSideTextFieldContents = "Challenger Side";
	private	string _issueChallengeChallengePasswordTextFieldContents = "Challenge Passwd";

	private	string _cancelChallengeChallengeIDTextFieldContents = "ChallengeID";

	private string _acceptChallengeChallengeIDTextFieldContents = "Challenge ID";
	private	string _acceptChallengeChallengePasswordTextFieldContents = "Challenge Passwd";
	private	string _acceptChallengePlayerSideTextFieldContents = "Player Side";
	private	string _acceptChallengePreviousMiscDataCRC32TextFieldContents = "PrevMiscDataCRC32";
	
	private string _uploadGameInstanceInstanceIDTextFieldContents = "Instance ID";
	private string _uploadGameInstancePlayerNextTextFieldContents = "Player Next";
	private string _uploadGameInstanceTurnNumTextFieldContents = "Turn Num";
	private string _uploadGameInstanceGameOverTextFieldContents = "Game Over";
	private string _uploadGameInstanceFileTextFieldContents = "File";
	private string _uploadGameInstanceResignedTextFieldContents = "Resigned";
	
	private string _downloadGameInstanceInstanceIDTextFieldContents = "Instance ID";
	
	private string _leaveChallengeChallengeIDTextFieldContents = "Challenge ID";
	private string _leaveChallengeInstanceIDTextFieldContents = "Instance ID";

	/// <summary>
	/// Sends the serial number as typed, plus a fixed password parameter, in a GET query.
	/// </summary>
	private void SerialExchange(string serialNumber)
	{
		string uri = "http://pbem.example/PBEM2_test/BA_SPM_Pc/serial_information.php?serialNum=" + serialNumber + "&password=EXCHANGE_PASSWORD";
		
		AddOutputLine("Sending URI: " + uri);
		
		// The WWW request starts on construction; the coroutine only waits for it to finish.
		WWW _serialExchangeWWW = new WWW(uri);
		
		StartCoroutine(WaitForSerialExchange(_serialExchangeWWW));
	}
	
	/// <summary>
	/// Yielding the WWW object suspends the coroutine until the download ends, after which either
	/// error or text is valid.
	/// </summary>
	private IEnumerator WaitForSerialExchange(WWW serialExchangeWWW)
	{
		yield return serialExchangeWWW;
		
		if (serialExchangeWWW.error == null)
		{
			AddOutputLine("WWW OK!: " + serialExchangeWWW.text);
		}
		else
		{
			// Failures here go only to the Unity console, not to the on-screen log.
			Debug.Log("WWW Error: " + serialExchangeWWW.error);
		}  
	}
	
	/// <summary>
	/// Logs in with serial, login and password as a GET query; on success the reply's cookie is
	/// kept for every later form-based request.
	/// </summary>
	private void Authentication(string serialNumber, string login, string password)
	{
		string uri = "http://pbem.example/PBEM2_test/BA_SPM_Pc/auth.php?";
					
		uri += "serialNum=" + serialNumber;
		uri += "&login=" + login;
		// The logged copy is taken before the real password is appended, so the on-screen log and
		// console show four asterisks instead.
		string loggedUri = uri + "&password=****";
		uri += "&password=" + password;
		
		AddOutputLine("Sending URI: " + loggedUri);
			
		WWW _authenticationWWW = new WWW(uri);
		
		StartCoroutine(WaitForAuthentication(_authenticationWWW));
	}
	
	/// <summary>
	/// Waits for the login reply and, on success, extracts the session cookie from the response
	/// headers.
	/// </summary>
	private IEnumerator WaitForAuthentication(WWW authenticationWWW)
	{
		yield return authenticationWWW;
		
		if (authenticationWWW.error == null)
		{
			AddOutputLine("WWW OK!: " + authenticationWWW.data);

			// Requires a SET-COOKIE response header; the code reads its first cookie of the form
			// name=value followed by optional attributes.
			string cookieTmp = authenticationWWW.responseHeaders["SET-COOKIE"];
			
			// Drops the attributes: for a header of SID=abc; path=/ this leaves SID=abc.
			cookieTmp = cookieTmp.Split(';')[0];
			
			// Splits at '=': SID=abc gives name SID and value abc. Only the text between the first
			// and second '=' becomes the value.
			_cookieName = cookieTmp.Split('=')[0];
			_cookie = cookieTmp.Split('=')[1];
			
			// Marks the session as established; the cookie fields now hold what
			// GetWWWFormWithRequiredHeadersAndBaseURI will send.
			_authenticationComplete = true;
		}
		else
		{
			AddOutputLine("WWW Error: " + authenticationWWW.error);
		} 
	}
	
	/// <summary>
	/// Registers a serial number with a new account through a GET query carrying serial, login,
	/// password and e-mail.
	/// </summary>
	private void RegisterSerialAndAccount(string serialNumber, string login, string password, string eMail)
	{
		string uri = "http://pbem.example/PBEM2_test/BA_SPM_Pc/register.php?";
		
		uri += "serialNum=" + serialNumber;
		uri += "&login=" + login;
		// The masked log copy keeps the e-mail but replaces the password with asterisks, as in
		// Authentication.
		string loggedUri = uri + "&password=****&email=" + eMail;
		uri += "&password=" + password;
		uri += "&email=" + eMail;
		
		AddOutputLine("Sending URI: " + loggedUri);
		
		WWW _registerSerialAndAccountWWW = new WWW(uri);
		
		// Completion is handled by WaitForSerialExchange, which prints the reply on success and
		// writes errors only to the console.
		StartCoroutine(WaitForSerialExchange(_registerSerialAndAccountWWW));
	}
	
	/// <summary>
	/// Prints the reply body on success; on failure writes the error to the console only.
	/// </summary>
	private IEnumerator WaitForRegisterSerialAndAccount(WWW registerSerialAndAccountWWW)
	{
		yield return registerSerialAndAccountWWW;
		
		if (registerSerialAndAccountWWW.error == null)
		{
			AddOutputLine("WWW OK!: " + registerSerialAndAccountWWW.text);
		}
		else
		{
			Debug.Log("WWW Error: " + registerSerialAndAccountWWW.error);
		}  
	}
	
	/// <summary>
	/// Creates a two-player challenge and posts a fixed test payload whose size and CRC32 go in the
	/// query so the server can check the body.
	/// </summary>
	private void IssueChallenge(string gameName, string challengerSide, string challengePassword)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string baseURI;
		
		// Supplies the cookie and user-agent headers and a base URI ending in '?', so parameters
		// are appended directly after it.
		GetWWWFormWithRequiredHeadersAndBaseURI("issue_challenge.php?", out wwwForm, out wwwFormHeaders, out baseURI);

		// Fixed ASCII payload, so its character count equals its UTF-8 byte count of 17.
		string wwwFormData = "LALALALALALA12345";
		
		byte[] wwwFormDataBytes = System.Text.Encoding.UTF8.GetBytes(wwwFormData);

		// Checksum is taken over the exact UTF-8 bytes that are posted as the body.
		UInt32 crc32 =  DamienG.Security.Cryptography.Crc32.Compute(wwwFormDataBytes);
		
		baseURI += "GameName=" + gameName;
		// Player count and product ID are fixed at 2 and 0 for every challenge issued from this
		// panel.
		baseURI += "&PlayersNum=2"; 
		baseURI += "&ProductID=0";
		baseURI += "&ChallengerSide=" + challengerSide;
		
		// The password parameter is left out entirely when the field is empty, not sent with an
		// empty value.
		if (!challengePassword.Equals(string.Empty))
		{
			baseURI += "&ChallengePassword=" + challengePassword;
		} 
		
		// Here FileSize is 17, the payload length, followed by the decimal CRC32 of the same
		// bytes.
		baseURI += "&FileSize=" + wwwFormData.Length.ToString();
		baseURI += "&CRC32=" + crc32.ToString();
 		
		// The form's own data is replaced, so the body sent is the raw payload bytes and not
		// form-encoded fields.
		byte[] tmpDataWWWForm = wwwForm.data;
		tmpDataWWWForm = wwwFormDataBytes;
		
		AddOutputEmptyLine();
		AddOutputLine("Sending URI: " + baseURI);
		
		// Passing a body makes this a POST; the headers carry the session cookie set up at login.
		WWW _issueChallengeWWW = new WWW(baseURI, tmpDataWWWForm, wwwFormHeaders);
		
		StartCoroutine(WaitForIssueChallenge(_issueChallengeWWW));
	}
		
	/// <summary>
	/// Waits for the challenge request and logs either the server reply or the error on screen.
	/// </summary>
	private IEnumerator WaitForIssueChallenge(WWW issueChallengeWWW)
	{
		yield return issueChallengeWWW;
		
		if (issueChallengeWWW.error == null)
		{
			AddOutputLine("WWW OK!: " + issueChallengeWWW.text);
		}
		else
		{
			AddOutputLine("WWW Error: " + issueChallengeWWW.error);
		}  
	}

	/// <summary>
	/// Cancels a challenge by ID; the ID goes in the query and no body is sent.
	/// </summary>
	private void CancelChallenge(string challengeID)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string baseURI;
		
		GetWWWFormWithRequiredHeadersAndBaseURI("cancel_challenge.php?", out wwwForm, out wwwFormHeaders, out baseURI);

		baseURI += "ChallengeID=" + challengeID;
 		
		AddOutputEmptyLine();
		AddOutputLine("Sending URI: " + baseURI);
		
		// A null body with the cookie headers; the request depends on the session from a prior
		// login.
		WWW _cancelChallengeWWW = new WWW(baseURI, null, wwwFormHeaders);
		
		StartCoroutine(WaitForCancelChallenge(_cancelChallengeWWW));
	}
	
	/// <summary>
	/// Logs the cancel reply or error on screen once the request finishes.
	/// </summary>
	private IEnumerator WaitForCancelChallenge(WWW cancelChallengeWWW)
	{
		yield return cancelChallengeWWW;
		
		if (cancelChallengeWWW.error == null)
		{
			AddOutputLine("WWW OK!: " + cancelChallengeWWW.text);
		}
		else
		{
			AddOutputLine("WWW Error: " + cancelChallengeWWW.error);
		}  
	}
	
	/// <summary>
	/// Lists challenges; the script name has no '?' because no parameters are appended.
	/// </summary>
	private void ListChallenges()
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string baseURI;
		
		GetWWWFormWithRequiredHeadersAndBaseURI("list_challenges.php", out wwwForm, out wwwFormHeaders, out baseURI);
		
		AddOutputEmptyLine();
		AddOutputLine("Sending URI: " + baseURI);
		
		WWW _listChallengesWWW = new WWW(baseURI, null, wwwFormHeaders);
		
		StartCoroutine(WaitForListChallenges(_listChallengesWWW));
	}
	
	/// <summary>
	/// Logs the challenge list reply or error on screen.
	/// </summary>
	private IEnumerator WaitForListChallenges(WWW listChallengesWWW)
	{
		yield return listChallengesWWW;
		
		if (listChallengesWWW.error == null)
		{
			AddOutputLine("WWW OK!: " + listChallengesWWW.text);
		}
		else
		{
			AddOutputLine("WWW Error: " + listChallengesWWW.error);
		}  
	}
	
	/// <summary>
	/// Accepts a challenge by ID, choosing a side and passing a CRC32 value taken as typed from its
	/// text field.
	/// </summary>
	private void AcceptChallenge(string challengeID, string challengePasswd, string playerSide, string previousMiscDataCRC32)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string baseURI;
		
		GetWWWFormWithRequiredHeadersAndBaseURI("accept_challenge.php?", out wwwForm, out wwwFormHeaders, out baseURI);
		
		baseURI += "ChallengeID=" + challengeID;
		
		// As in IssueChallenge, an empty password leaves the parameter out.
		if (!challengePasswd.Equals(string.Empty))
		{
			baseURI += "&ChallengePassword=" + challengePasswd;
		} 
		
		baseURI += "&PlayerSide=" + playerSide; 
		// This CRC32 is not computed here; the field text is forwarded unchanged.
		baseURI += "&PreviousMiscDataCRC32=" +  previousMiscDataCRC32;
 		
		AddOutputEmptyLine();
		AddOutputLine("Sending URI: " + baseURI);
		
		WWW _acceptChallengeWWW = new WWW(baseURI, null, wwwFormHeaders);
		
		StartCoroutine(WaitForAcceptChallenge(_acceptChallengeWWW));
	}
		
	/// <summary>
	/// Logs the accept reply or error on screen.
	/// </summary>
	private IEnumerator WaitForAcceptChallenge(WWW acceptChallengeWWW)
	{
		yield return acceptChallengeWWW;
		
		if (acceptChallengeWWW.error == null)
		{
			AddOutputLine("WWW OK!: " + acceptChallengeWWW.text);
		}
		else
		{
			AddOutputLine("WWW Error: " + acceptChallengeWWW.error);
		}  
	}
	
	/// <summary>
	/// Requests the list of games in progress; like ListChallenges it appends no parameters.
	/// </summary>
	private void GamesInProgress()
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string baseURI;
		
		GetWWWFormWithRequiredHeadersAndBaseURI("games_list.php", out wwwForm, out wwwFormHeaders, out baseURI);
		
		AddOutputEmptyLine();
		AddOutputLine("Sending URI: " + baseURI);
		
		WWW _gamesInProgressWWW = new WWW(baseURI, null, wwwFormHeaders);
		
		StartCoroutine(WaitForGamesInProgress(_gamesInProgressWWW));
	}
	
	/// <summary>
	/// Logs the games list reply or error on screen.
	/// </summary>
	private IEnumerator WaitForGamesInProgress(WWW gamesInProgressWWW)
	{
		yield return gamesInProgressWWW;
		
		if (gamesInProgressWWW.error == null)
		{
			AddOutputLine("WWW OK!: " + gamesInProgressWWW.text);
		}
		else
		{
			AddOutputLine("WWW Error: " + gamesInProgressWWW.error);
		}  
	}
	
	/// <summary>
	/// Uploads the state of a game instance: turn metadata always goes in the query, and the file
	/// text is posted as a body with size and CRC32 only when it is non-empty.
	/// </summary>
	private void UploadGameInstance(string instanceID, string playerNext, string turnNum, string gameOver, string fileContents, string resigned)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string baseURI;
		
		GetWWWFormWithRequiredHeadersAndBaseURI("upload_instance.php?", out wwwForm, out wwwFormHeaders, out baseURI);
		
		// Defaults for the no-file case: no body bytes and a zero checksum, neither of which is
		// sent.
		string wwwFormData = string.Empty;
		
		byte[] wwwFormDataBytes = null;
		UInt32 crc32 = 0;
		
		// Non-empty text is encoded as UTF-8 and checksummed; the same bytes become the POST body.
		if (!fileContents.Equals(string.Empty))
		{
			wwwFormData = fileContents; 
			
			wwwFormDataBytes = System.Text.Encoding.UTF8.GetBytes(wwwFormData);
		
			crc32 =  DamienG.Security.Cryptography.Crc32.Compute(wwwFormDataBytes);
		}
		
		baseURI += "InstanceID=" + instanceID;
		baseURI += "&PlayerNext="+ playerNext;
		baseURI += "&TurnNum=" + turnNum;
		baseURI += "&GameOver=" + gameOver;
		// Values are appended exactly as typed, with no escaping applied.
		baseURI += "&Resigned=" + resigned;
		
		// FileSize is the string's character count, which equals the checksummed byte count for
		// ASCII text.
		if (!fileContents.Equals(string.Empty))
		{
			baseURI += "&FileSize=" + wwwFormData.Length.ToString();
			baseURI += "&CRC32=" + crc32.ToString();
		}
		
		// As in IssueChallenge, the form data is discarded and the raw file bytes are used as the
		// body.
		byte[] tmpDataWWWForm = wwwForm.data;
		
		tmpDataWWWForm = wwwFormDataBytes;
				
		AddOutputEmptyLine();
		AddOutputLine("Sending URI: " + baseURI);
		
		WWW _uploadGameInstanceWWW;
		
		// The same non-empty test picks a POST with the file body or a request with no body.
		if (!fileContents.Equals(string.Empty))
		{
			_uploadGameInstanceWWW = new WWW(baseURI, tmpDataWWWForm, wwwFormHeaders);
		}
		else
		{
			_uploadGameInstanceWWW = new WWW(baseURI, null, wwwFormHeaders);
		}
		
		StartCoroutine(WaitForUploadGameInstance(_uploadGameInstanceWWW));
	}
	
	/// <summary>
	/// Logs the upload reply or error on screen.
	/// </summary>
	private IEnumerator WaitForUploadGameInstance(WWW uploadGameInstanceWWW)
	{
		yield return uploadGameInstanceWWW;
		
		if (uploadGameInstanceWWW.error == null)
		{
			AddOutputLine("WWW OK!: " + uploadGameInstanceWWW.text);
		}
		else
		{
			AddOutputLine("WWW Error: " + uploadGameInstanceWWW.error);
		}  
	}
	
	/// <summary>
	/// Downloads a game instance by ID; the reply text is printed to the log.
	/// </summary>
	private void DownloadGameInstance(string instanceID)
	{		
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string baseURI;
		
		GetWWWFormWithRequiredHeadersAndBaseURI("download_instance.php?", out wwwForm, out wwwFormHeaders, out baseURI);
				
		baseURI += "InstanceID=" + instanceID;
 		
		AddOutputEmptyLine();
		AddOutputLine("Sending URI: " + baseURI);
		
		WWW _downloadGameInstanceWWW = new WWW(baseURI, null, wwwFormHeaders);
		
		StartCoroutine(WaitForDownloadGameInstance(_downloadGameInstanceWWW));
	}
	
	/// <summary>
	/// Logs the downloaded instance text or the error on screen.
	/// </summary>
	private IEnumerator WaitForDownloadGameInstance(WWW downloadGameInstanceWWW)
	{
		yield return downloadGameInstanceWWW;
		
		if (downloadGameInstanceWWW.error == null)
		{
			AddOutputLine("WWW OK!: " + downloadGameInstanceWWW.text);
		}
		else
		{
			AddOutputLine("WWW Error: " + downloadGameInstanceWWW.error);
		}  
	}
	
	/// <summary>
	/// Leaves a challenge, sending both the challenge ID and instance ID in the query.
	/// </summary>
	private void LeaveChallenge(string challengeID, string instanceID)
	{
		WWWForm wwwForm;
		Hashtable wwwFormHeaders;
		string baseURI;
		
		GetWWWFormWithRequiredHeadersAndBaseURI("leave_challenge.php?", out wwwForm, out wwwFormHeaders, out baseURI);

		baseURI += "ChallengeID=" + challengeID;
		baseURI += "&InstanceID=" + instanceID;
 		
		AddOutputEmptyLine();
		AddOutputLine("Sending URI: " + baseURI);
		
		WWW _leaveChallengeWWW = new WWW(baseURI, null, wwwFormHeaders);
		
		StartCoroutine(WaitForLeaveChallenge(_leaveChallengeWWW));
	}
	
	/// <summary>
	/// Logs the leave reply or error on screen.
	/// </summary>
	private IEnumerator WaitForLeaveChallenge(WWW leaveChallengeWWW)
	{
		yield return leaveChallengeWWW;
		
		if (leaveChallengeWWW.error == null)
		{
			AddOutputLine("WWW OK!: " + leaveChallengeWWW.text);
		}
		else
		{
			AddOutputLine("WWW Error: " + leaveChallengeWWW.error);
		}
	}
	
	// Common
	private void GetWWWFormWithRequiredHeadersAndBaseURI(string scriptName, out WWWForm wwwForm, out Hashtable wwwFormHeaders, out string baseURI)
	{
		// Shared setup for every session-bound request: a new form per call, its header table with
		// user-agent and cookie added, and the base URI for the given script.
		wwwForm = new WWWForm();
		
		// These headers are what the request methods pass to WWW, so anything added here reaches
		// the server.
		wwwFormHeaders = wwwForm.headers;
		
		byte[] tmpDataWWWForm = wwwForm.data;
		
		string baseTorletroURI = "http://pbem.example/";
		string torletroPublicProductFolder = "PBEM2_test";
		string torletroPublicProductGameFolder = "BA_SPM_Pc";
						
		wwwFormHeaders.Add("User-Agent", "SPM PBEM2++");
		// Before a successful login both cookie fields are null, and the concatenation yields just
		// "=".
		wwwFormHeaders.Add("Cookie", _cookieName + "=" + _cookie);

		// Joins server root, product folder, game folder and script name with slashes; the
		// caller's script name decides whether a '?' follows.
		baseURI = baseTorletroURI + torletroPublicProductFolder + "/" + torletroPublicProductGameFolder + "/" + scriptName;
	}
	
	/// <summary>
	/// Draws the output log in a 1300 by 600 area at (25, 25), above the widget grid that starts at
	/// y = 650, then the controls.
	/// </summary>
	private void OnGUI()
	{
		GUILayout.BeginArea(new Rect(
			WidgetsXFirstColumn
			, WidgetsXFirstColumn
			, 1300
			, 600
		));

		// The returned vector is stored so user scrolling and the auto-scroll in AddOutputLine
		// persist between frames.
		_scrollViewVector = GUILayout.BeginScrollView(_scrollViewVector,
			GUILayout.Width(1300),
			GUILayout.Height(600));

		GUILayout.Label(_output);
		
		GUILayout.EndScrollView();

		GUILayout.EndArea();

		DisplayOptions();
	}
		
	/// <summary>
	/// Lays out every button and text field on the grid. Each TextField call returns the edited
	/// text, which must be stored back into its field, or typing would be lost on the next frame.
	/// </summary>
	private void DisplayOptions()
	{
		// Clear output
		if(GUI.Button(new Rect(
			   GetWidgetX(ClearOutputColumn)
				, GetWidgetY(0)
				, WidgetWidth
				, WidgetHeight
				)
			, "Clear Output"))
		{
			// Clears the log; the scroll position is left as is.
			ClearOutput();
		}
		
		// Auth preset botón
		if(GUI.Button(new Rect(
			   GetWidgetX(0)
				, GetWidgetY(1)
				, WidgetWidth
				, WidgetHeight
				)
			, "Auth TestUser01"))
		{
			// Chained assignment fills the serial-exchange and authentication serial fields with
			// the same value, then login and password, so one click prepares both requests.
			_serialExchangeSerialNumberTextFieldContents = _authenticationSerialNumberTextFieldContents = "SERIAL_NUMBER_1";
			_authenticationLoginTextFieldContents = "TestUser01";
			_authenticationPasswordTextFieldContents = "PASSWORD_1";
		}
		
		// Auth preset botón
		if(GUI.Button(new Rect(
			   GetWidgetX(0)
				, GetWidgetY(2)
				, WidgetWidth
				, WidgetHeight
				)
			, "Auth TestSPM"))
		{
			_serialExchangeSerialNumberTextFieldContents = _authenticationSerialNumberTextFieldContents = "SERIAL_NUMBER_2";
			_authenticationLoginTextFieldContents = "TestSPM";
			_authenticationPasswordTextFieldContents = "PASSWORD_2";
		}
		
		// Auth preset botón
		if(GUI.Button(new Rect(
			   GetWidgetX(0)
				, GetWidgetY(3)
				, WidgetWidth
				, WidgetHeight
				)
			, "Auth TestSPM02"))

		{
			_serialExchangeSerialNumberTextFieldContents = _authenticationSerialNumberTextFieldContents = "SERIAL_NUMBER_3";
			_authenticationLoginTextFieldContents = "TestSPM02";
			_authenticationPasswordTextFieldContents = "PASSWORD_1";
		}
		
		// Serial exchange botón
		if(GUI.Button(new Rect(
			   GetWidgetX(SerialExchangeColumn)
				, GetWidgetY(0)
				, WidgetWidth
				, WidgetHeight
				)
			, "Serial Exchange"))

		{
			// Uses the text field's value from the previous frame, since the field is drawn after
			// the button.
			SerialExchange(_serialExchangeSerialNumberTextFieldContents);
		}
		
		// Serial exchange texto
		_serialExchangeSerialNumberTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(SerialExchangeColumn)
			, GetWidgetY(1)
			, WidgetWidth
			, WidgetHeight
			)
			, _serialExchangeSerialNumberTextFieldContents);

		// Authentication botón
		if(GUI.Button(new Rect(
			GetWidgetX(AuthenticationColumn)
			, GetWidgetY(2)
			, WidgetWidth
			, WidgetHeight
			)
			, "Authentication"))
		{
			// Sends the three authentication fields exactly as shown, placeholders included if
			// unedited.
			Authentication(_authenticationSerialNumberTextFieldContents, _authenticationLoginTextFieldContents,  _authenticationPasswordTextFieldContents);
		}
		
		// Authentication serial number texto
		_authenticationSerialNumberTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(AuthenticationColumn)
			, GetWidgetY(3)
			, WidgetWidth
			, WidgetHeight
			)
			, _authenticationSerialNumberTextFieldContents);
		
		// Authentication login texto
		_authenticationLoginTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(AuthenticationColumn)
			, GetWidgetY(4)
			, WidgetWidth
			, WidgetHeight
			)
			, _authenticationLoginTextFieldContents);
	
		// Authentication password texto
		_authenticationPasswordTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(AuthenticationColumn)
			, GetWidgetY(5)
			, WidgetWidth
			, WidgetHeight
			)
			, _authenticationPasswordTextFieldContents);
		
		// Register serial and account botón
		if(GUI.Button(new Rect(
			GetWidgetX(RegisterSerialAndAccountColumn)
			, GetWidgetY(0)
			, WidgetWidth
			, WidgetHeight
			)
			, "Reg. Serial & Account"))
		{
			// Sends only when password and confirmation match exactly; on mismatch the click does
			// nothing and logs nothing.
			if (_registerSerialAndAccountPasswordTextFieldContents.Equals(_registerSerialAndAccountConfirmPasswordTextFieldContents))
			{
				RegisterSerialAndAccount(_registerSerialAndAccountSerialNumberTextFieldContents, _registerSerialAndAccountLoginTextFieldContents, _registerSerialAndAccountPasswordTextFieldContents, _registerSerialAndAccountEMailTextFieldContents);
			} 
		}
		
		// Register serial and account serial number texto
		_registerSerialAndAccountSerialNumberTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(RegisterSerialAndAccountColumn)
			, GetWidgetY(1)
			, WidgetWidth
			, WidgetHeight
			)
			, _registerSerialAndAccountSerialNumberTextFieldContents);
		
		// Register serial and account login texto
		_registerSerialAndAccountLoginTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(RegisterSerialAndAccountColumn)
			, GetWidgetY(2)
			, WidgetWidth
			, WidgetHeight
			)
			, _registerSerialAndAccountLoginTextFieldContents);
		
		// Register serial and account password texto
		_registerSerialAndAccountPasswordTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(RegisterSerialAndAccountColumn)
			, GetWidgetY(3)
			, WidgetWidth
			, WidgetHeight
			)
			, _registerSerialAndAccountPasswordTextFieldContents);
		
		// Register serial and account confirmar password texto
		_registerSerialAndAccountConfirmPasswordTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(RegisterSerialAndAccountColumn)
			, GetWidgetY(4)
			, WidgetWidth
			, WidgetHeight
			)
			, _registerSerialAndAccountConfirmPasswordTextFieldContents);
		
		// Register serial and account e-mail texto
		_registerSerialAndAccountEMailTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(RegisterSerialAndAccountColumn)
			, GetWidgetY(5)
			, WidgetWidth
			, WidgetHeight
			)
			, _registerSerialAndAccountEMailTextFieldContents);
		
		// Issue Challenge occupies rows 0 to 3 of column 3; Cancel Challenge uses rows 4 and 5 of
		// the same column.
		if(GUI.Button(new Rect(
			   GetWidgetX(IssueChallengeColumn)
				, GetWidgetY(0)
				, WidgetWidth
				, WidgetHeight
				)
			, "Issue Challenge"))
		{
			IssueChallenge(_issueChallengeGameNameTextFieldContents, _issueChallengeChallengerSideTextFieldContents, _issueChallengeChallengePasswordTextFieldContents);
		}
		
		// Issue Challenge Game Name texto
		_issueChallengeGameNameTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(IssueChallengeColumn)
			, GetWidgetY(1)
			, WidgetWidth
			, WidgetHeight
			)
			, _issueChallengeGameNameTextFieldContents);
		
		// Issue Challenge Challenger Side texto
		_issueChallengeChallengerSideTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(IssueChallengeColumn)
			, GetWidgetY(2)
			, WidgetWidth
			, WidgetHeight
			)
			, _issueChallengeChallengerSideTextFieldContents);
		
		// Issue Challenge Challenge Password texto
		_issueChallengeChallengePasswordTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(IssueChallengeColumn)
			, GetWidgetY(3)
			, WidgetWidth
			, WidgetHeight
			)
			, _issueChallengeChallengePasswordTextFieldContents);

		// Cancel button at row 4 of column 3, below the issue-challenge fields.
		if(GUI.Button(new Rect(
			   GetWidgetX(CancelChallengeColumn)
				, GetWidgetY(4)
				, WidgetWidth
				, WidgetHeight
				)
			, "Cancel Challenge"))
		{
			CancelChallenge(_cancelChallengeChallengeIDTextFieldContents);
		}
		
		// Cancel Challenge Challenge Id texto
		_cancelChallengeChallengeIDTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(CancelChallengeColumn)
			, GetWidgetY(5)
			, WidgetWidth
			, WidgetHeight
			)
			, _cancelChallengeChallengeIDTextFieldContents);

		
		// Accept Challenge botón
		if(GUI.Button(new Rect(
			   GetWidgetX(AcceptChallangeColumn)
				, GetWidgetY(0)
				, WidgetWidth
				, WidgetHeight
				)
			, "Accept Challenge"))

		{
			// Passes the four accept fields in order: challenge ID, password, side and previous
			// CRC32.
			AcceptChallenge(_acceptChallengeChallengeIDTextFieldContents, _acceptChallengeChallengePasswordTextFieldContents, _acceptChallengePlayerSideTextFieldContents, _acceptChallengePreviousMiscDataCRC32TextFieldContents);
		}
		
		// Accept Challenge Challenge ID
		_acceptChallengeChallengeIDTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(AcceptChallangeColumn)
			, GetWidgetY(1)
			, WidgetWidth
			, WidgetHeight
			)
			, _acceptChallengeChallengeIDTextFieldContents);

		// Accept Challenge Challenge Password
		_acceptChallengeChallengePasswordTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(AcceptChallangeColumn)
			, GetWidgetY(2)
			, WidgetWidth
			, WidgetHeight
			)
			, _acceptChallengeChallengePasswordTextFieldContents);

		// Accept Challenge Player Side 
		_acceptChallengePlayerSideTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(AcceptChallangeColumn)
			, GetWidgetY(3)
			, WidgetWidth
			, WidgetHeight
			)
			, _acceptChallengePlayerSideTextFieldContents);

		// Accept Challenge Previous Misc Data CRC32
		_acceptChallengePreviousMiscDataCRC32TextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(AcceptChallangeColumn)
			, GetWidgetY(4)
			, WidgetWidth
			, WidgetHeight
			)
			, _acceptChallengePreviousMiscDataCRC32TextFieldContents);

		// List Challenges botón
		if(GUI.Button(new Rect(
			   GetWidgetX(ListChallengesColumn)
				, GetWidgetY(0)
				, WidgetWidth
				, WidgetHeight
				)
			, "List Challenges"))
		{
			// Column 5 holds only two buttons and no text fields, since neither request takes
			// parameters.
			ListChallenges();
		}
		
		// List Games In Progress botón
		if(GUI.Button(new Rect(
			   GetWidgetX(GamesInProgressColumn)
				, GetWidgetY(1)
				, WidgetWidth
				, WidgetHeight
				)
			, "Games In Progress"))
		{
			GamesInProgress();
		}
		
		// Upload Game Instance botón
		if(GUI.Button(new Rect(
			   GetWidgetX(UploadGameInstanceColumn)
				, GetWidgetY(0)
				, WidgetWidth
				, WidgetHeight
				)
			, "Upload Game Instance"))
		{
			// Passes all six upload fields; an empty File field turns the request into one without
			// a body.
			UploadGameInstance(_uploadGameInstanceInstanceIDTextFieldContents, _uploadGameInstancePlayerNextTextFieldContents, _uploadGameInstanceTurnNumTextFieldContents, _uploadGameInstanceGameOverTextFieldContents, _uploadGameInstanceFileTextFieldContents, _uploadGameInstanceResignedTextFieldContents);
		}
		
		// Upload fields occupy rows 1 to 6 of column 6, below the button.
		_uploadGameInstanceInstanceIDTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(UploadGameInstanceColumn)
			, GetWidgetY(1)
			, WidgetWidth
			, WidgetHeight
			)
			, _uploadGameInstanceInstanceIDTextFieldContents);
		
		_uploadGameInstancePlayerNextTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(UploadGameInstanceColumn)
			, GetWidgetY(2)
			, WidgetWidth
			, WidgetHeight
			)
			, _uploadGameInstancePlayerNextTextFieldContents);
			
		_uploadGameInstanceTurnNumTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(UploadGameInstanceColumn)
			, GetWidgetY(3)
			, WidgetWidth
			, WidgetHeight
			)
			, _uploadGameInstanceTurnNumTextFieldContents);
		
		_uploadGameInstanceGameOverTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(UploadGameInstanceColumn)
			, GetWidgetY(4)
			, WidgetWidth
			, WidgetHeight
			)
			, _uploadGameInstanceGameOverTextFieldContents);
		
		// The text typed here is the file content itself, not a path, and is posted as the body.
		_uploadGameInstanceFileTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(UploadGameInstanceColumn)
			, GetWidgetY(5)
			, WidgetWidth
			, WidgetHeight
			)
			, _uploadGameInstanceFileTextFieldContents);
		
		_uploadGameInstanceResignedTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(UploadGameInstanceColumn)
			, GetWidgetY(6)
			, WidgetWidth
			, WidgetHeight
			)
			, _uploadGameInstanceResignedTextFieldContents);
		
		// Column 7 shares its rows between Download Game Instance (rows 0 to 1) and Leave
		// Challenge (rows 2 to 4).
		if(GUI.Button(new Rect(
			   GetWidgetX(DownloadGameInstanceColumn)
				, GetWidgetY(0)
				, WidgetWidth
				, WidgetHeight
				)
			, "Download Game Instance"))
		{
			DownloadGameInstance(_downloadGameInstanceInstanceIDTextFieldContents);
		}
		
		// Download Game Instance Instance ID texto
		_downloadGameInstanceInstanceIDTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(DownloadGameInstanceColumn)
			, GetWidgetY(1)
			, WidgetWidth
			, WidgetHeight
			)
			, _downloadGameInstanceInstanceIDTextFieldContents);
		
		// Leave Challenge sits in the download column at row 2, with its two ID fields in rows 3
		// and 4.
		if(GUI.Button(new Rect(
			   GetWidgetX(DownloadGameInstanceColumn)
				, GetWidgetY(2)
				, WidgetWidth
				, WidgetHeight
				)
			, "Leave Challenge"))
		{
			LeaveChallenge(_leaveChallengeChallengeIDTextFieldContents, _leaveChallengeInstanceIDTextFieldContents);
		}
		
		// Leave Challenge Challenge ID texto
		_leaveChallengeChallengeIDTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(DownloadGameInstanceColumn)
			, GetWidgetY(3)
			, WidgetWidth
			, WidgetHeight
			)
			, _leaveChallengeChallengeIDTextFieldContents);
		
		// Leave Challenge Instance ID texto
		_leaveChallengeInstanceIDTextFieldContents = GUI.TextField(new Rect(
			GetWidgetX(DownloadGameInstanceColumn)
			, GetWidgetY(4)
			, WidgetWidth
			, WidgetHeight
			)
			, _leaveChallengeInstanceIDTextFieldContents);

	}
	
	/// <summary>
	/// X of a column: for column 3, 25 + (150 + 15) * 3 = 520.
	/// </summary>
	private int GetWidgetX(int columnNumber)
	{
		return WidgetsXFirstColumn + ((WidgetWidth + WidgetsColumnSeparation) * columnNumber);
	}
	
	/// <summary>
	/// Y of a row: for row 2, 650 + (25 + 5) * 2 = 710.
	/// </summary>
	private int GetWidgetY(int rowNumber)
	{
		return WidgetsYFirstRow + ((WidgetHeight + WidgetsRowSeparations) * rowNumber);
	}
	
	/// <summary>
	/// Empties the log text shown by OnGUI.
	/// </summary>
	private void ClearOutput()
	{
		_output = string.Empty;
	}
	
	/// <summary>
	/// Adds a blank separator line, used before each session-bound request.
	/// </summary>
	private void AddOutputEmptyLine()
	{
		AddOutputLine(string.Empty);
	}
	
	/// <summary>
	/// Appends a line to the on-screen log, mirrors it to the console, and scrolls to the bottom.
	/// </summary>
	private void AddOutputLine(string output)
	{
		_output += output + "\n";
		
		Debug.Log(output);
		
		// An infinite y is clamped by the scroll view to its maximum, so the newest line stays in
		// view.
		_scrollViewVector = new Vector2(_scrollViewVector.x, Mathf.Infinity);
	}
}
