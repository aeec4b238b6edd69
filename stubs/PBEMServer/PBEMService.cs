// Stands in for the game's multiplayer (play-by-e-mail) HTTP server: the scripts PBEMManager calls, answered from the
// users, sessions, challenges and game instances kept in PBEMState. JSON answers carry every value as a string;
// download_instance answers the stored bytes, and its errors are HTTP status codes.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Hashing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;

public class PBEMService
{
	public const string PathPrefix = "/PBEM2/BA_SPM_Pc/";
	public static readonly string[] Scripts = { "info", "register_steam", "auth_steam", "issue_challenge", "list_challenges", "cancel_challenge", "check_challenge_password", "accept_challenge", "games_list", "download_instance", "upload_instance" };
	private const string CookieName = "PBEMSESSION";

	// Error codes, numbered as the client's WWWErrorCodeT
	private const int Success = 0;
	private const int MissingParameters = 1;
	private const int NotLoggedIn = 6;
	private const int UsernameIsAlreadyInUse = 7;
	private const int UsernamePasswordDontMatch = 8;
	private const int EmailIsAlreadyRegistered = 12;
	private const int InvalidEmail = 13;
	private const int InvalidPassword = 14;
	private const int GeneralError = 15;
	private const int NotYourTurn = 19;
	private const int GameAlreadyStarted = 24;
	private const int NotYourGame = 25;
	private const int GameAlreadyCompleted = 26;
	private const int IncorrectPassword = 30;
	private const int InvalidPasswordLength = 31;
	private const int FileSizeError = 32;
	private const int Crc32CheckFailed = 37;
	private const int CookieMissing = 42;
	private const int GameIsFull = 44;
	private const int UnsupportedPlayerSide = 45;

	private static readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	private readonly string _dataFile;
	private readonly string _clientVersion;
	private readonly PBEMState _state;
	private readonly object _lock = new object();

	public PBEMService(string dataFile, string clientVersion)
	{
		_dataFile = dataFile;
		_clientVersion = clientVersion;
		_state = dataFile != null && File.Exists(dataFile) ? JsonSerializer.Deserialize<PBEMState>(File.ReadAllText(dataFile), _jsonOptions) : new PBEMState();
	}

	public IResult Handle(string script, HttpContext context, byte[] body)
	{
		lock (_lock)
		{
			IResult result;
			switch (script)
			{
				case "info": result = Info(); break;
				case "register_steam": result = RegisterUser(context); break;
				case "auth_steam": result = Authenticate(context); break;
				case "issue_challenge": result = IssueChallenge(context, body); break;
				case "list_challenges": result = ListChallenges(context); break;
				case "cancel_challenge": result = CancelChallenge(context); break;
				case "check_challenge_password": result = CheckChallengePassword(context); break;
				case "accept_challenge": result = AcceptChallenge(context); break;
				case "games_list": result = ListGames(context); break;
				case "download_instance": result = DownloadInstance(context); break;
				default: result = UploadInstance(context, body); break;
			}
			if (_dataFile != null)
				File.WriteAllText(_dataFile, JsonSerializer.Serialize(_state, _jsonOptions));
			return result;
		}
	}

	#region Scripts

	private IResult Info()
	{
		return Json(new Dictionary<string, string> { { "ErrorCode", "0" }, { "clientVersion", _clientVersion } });
	}

	private IResult RegisterUser(HttpContext context)
	{
		string login = Query(context, "login");
		string password = Query(context, "password");
		string email = Query(context, "email");
		if (Missing(login, password, email))
			return Answer(MissingParameters);
		if (FindUser(login) != null)
			return Answer(UsernameIsAlreadyInUse);
		if (_state.Users.Any(o => o.Email.Equals(email, StringComparison.OrdinalIgnoreCase)))
			return Answer(EmailIsAlreadyRegistered);
		if (!Regex.IsMatch(email, @"[\w-]+@([\w-]+\.)+[\w-]+"))
			return Answer(InvalidEmail);
		if (password.Length < 4)
			return Answer(InvalidPassword);
		if (password.Length > 16)
			return Answer(InvalidPasswordLength);

		PBEMUser user = new PBEMUser { Login = login, Password = password, Email = email, Serial = NewSerial() };
		_state.Users.Add(user);
		return Json(new[] { new Dictionary<string, string> { { "ErrorCode", "0" }, { "SerialNum", user.Serial } } });
	}

	private IResult Authenticate(HttpContext context)
	{
		string login = Query(context, "login");
		string password = Query(context, "password");
		if (Missing(login, password))
			return Answer(MissingParameters);
		PBEMUser user = FindUser(login);
		if (user == null || user.Password != password)
			return Answer(UsernamePasswordDontMatch);

		// Any serial sent is accepted: the user's own one is answered, and the client keeps it
		string cookie = Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(16));
		_state.Sessions[cookie] = user.Login;
		context.Response.Headers.Append("Set-Cookie", CookieName + "=" + cookie + "; Path=/");
		return Json(new[] { new Dictionary<string, string> { { "ErrorCode", "0" }, { "SerialNum", user.Serial } } });
	}

	private IResult IssueChallenge(HttpContext context, byte[] body)
	{
		int errorCode;
		PBEMUser user = GetSessionUser(context, out errorCode);
		if (user == null)
			return Answer(errorCode);
		string gameName = Query(context, "GameName");
		string miscData = Query(context, "MiscData");
		string miscDataCRC32 = Query(context, "MiscDataCRC32");
		string crc32 = Query(context, "CRC32");
		if (Missing(gameName, Query(context, "PlayersNum"), Query(context, "ProductID"), Query(context, "ChallengerSide"), miscData, miscDataCRC32, Query(context, "FileSize"), crc32))
			return Answer(MissingParameters);
		if (Query(context, "ChallengerSide") != "1")
			return Answer(UnsupportedPlayerSide);
		errorCode = CheckFileAndMiscData(context, body, miscData, miscDataCRC32);
		if (errorCode != Success)
			return Answer(errorCode);

		PBEMChallenge challenge = new PBEMChallenge { ChallengeID = _state.NextChallengeID++, Creator = user.Login, GameName = gameName, Password = Query(context, "ChallengePassword") ?? string.Empty, MiscData = miscData, MiscDataCRC32 = miscDataCRC32, IssueDate = Now(), File = body, CRC32 = crc32, State = PBEMChallenge.StateT.Open };
		_state.Challenges.Add(challenge);
		return Json(new Dictionary<string, string> { { "ErrorCode", "0" }, { "ChallengeID", challenge.ChallengeID.ToString() } });
	}

	private IResult ListChallenges(HttpContext context)
	{
		int errorCode;
		if (GetSessionUser(context, out errorCode) == null)
			return Answer(errorCode);

		return Json(_state.Challenges.Where(o => o.State == PBEMChallenge.StateT.Open).Select(o => new Dictionary<string, string>
		{
			{ "ChallengeID", o.ChallengeID.ToString() },
			{ "Private", o.Password.Length > 0 ? "true" : "false" },
			{ "ChallengerName", o.Creator },
			{ "GameName", Uri.EscapeDataString(o.GameName) },
			{ "MiscData", o.MiscData },
			{ "IssueDate", o.IssueDate },
			{ "MiscDataCRC32", o.MiscDataCRC32 }
		}).ToList());
	}

	private IResult CancelChallenge(HttpContext context)
	{
		int errorCode;
		PBEMUser user = GetSessionUser(context, out errorCode);
		PBEMChallenge challenge = user == null ? null : FindChallenge(context, out errorCode);
		if (challenge == null)
			return Answer(errorCode);
		if (challenge.Creator != user.Login)
			return Answer(NotYourGame);
		if (challenge.State != PBEMChallenge.StateT.Open)
			return Answer(GameAlreadyStarted);

		challenge.State = PBEMChallenge.StateT.Cancelled;
		challenge.File = null;
		return Answer(Success);
	}

	private IResult CheckChallengePassword(HttpContext context)
	{
		int errorCode;
		PBEMUser user = GetSessionUser(context, out errorCode);
		PBEMChallenge challenge = user == null ? null : FindChallenge(context, out errorCode);
		if (challenge == null)
			return Answer(errorCode);
		if (challenge.State != PBEMChallenge.StateT.Open)
			return Answer(GameAlreadyStarted);
		if ((Query(context, "ChallengePassword") ?? string.Empty) != challenge.Password)
			return Answer(IncorrectPassword);
		return Answer(Success);
	}

	private IResult AcceptChallenge(HttpContext context)
	{
		int errorCode;
		PBEMUser user = GetSessionUser(context, out errorCode);
		PBEMChallenge challenge = user == null ? null : FindChallenge(context, out errorCode);
		if (challenge == null)
			return Answer(errorCode);
		string playerNext = Query(context, "PlayerNext");
		string miscData = Query(context, "MiscData");
		string miscDataCRC32 = Query(context, "MiscDataCRC32");
		if (Missing(playerNext, miscData, miscDataCRC32, Query(context, "PlayerSide")))
			return Answer(MissingParameters);
		if (challenge.State != PBEMChallenge.StateT.Open)
			return Answer(GameAlreadyStarted);
		if (challenge.Creator == user.Login)
			return Answer(GameIsFull);
		if ((Query(context, "ChallengePassword") ?? string.Empty) != challenge.Password)
			return Answer(IncorrectPassword);
		if (Query(context, "PlayerSide") != "2")
			return Answer(UnsupportedPlayerSide);
		string previousMiscDataCRC32 = Query(context, "PreviousMiscDataCRC32");
		if (previousMiscDataCRC32 != null && previousMiscDataCRC32 != challenge.MiscDataCRC32)
			return Answer(GeneralError);
		if (Crc(Encoding.UTF8.GetBytes(miscData)) != miscDataCRC32)
			return Answer(Crc32CheckFailed);

		PBEMInstance instance = new PBEMInstance { InstanceID = _state.NextInstanceID++, ChallengeID = challenge.ChallengeID, GameName = challenge.GameName, Side1 = challenge.Creator, Side2 = user.Login, Status = "InProgress", StartDate = Now(), TurnNum = 1, TurnPlayer = playerNext, MiscData = miscData, MiscDataCRC32 = miscDataCRC32, File = challenge.File, CRC32 = challenge.CRC32 };
		instance.TurnSide = SideOf(instance, playerNext);
		_state.Instances.Add(instance);
		challenge.State = PBEMChallenge.StateT.Accepted;
		challenge.File = null;
		return Json(new Dictionary<string, object> { { "ErrorCode", "0" }, { "Instances", new[] { new Dictionary<string, string> { { "id", instance.InstanceID.ToString() } } } } });
	}

	private IResult ListGames(HttpContext context)
	{
		int errorCode;
		PBEMUser user = GetSessionUser(context, out errorCode);
		if (user == null)
			return Answer(errorCode);

		List<Dictionary<string, string>> games = new List<Dictionary<string, string>>();
		foreach (PBEMInstance instance in _state.Instances.Where(o => IsPlayer(o, user)))
		{
			Dictionary<string, string> game = new Dictionary<string, string>
			{
				{ "ChallengeID", instance.ChallengeID.ToString() },
				{ "InstanceID", instance.InstanceID.ToString() },
				{ "Status", instance.Status },
				{ "GameName", Uri.EscapeDataString(instance.GameName) },
				{ "StartDate", instance.StartDate },
				{ "TurnSide", instance.TurnSide.ToString() },
				{ "TurnNum", instance.TurnNum.ToString() },
				{ "TurnPlayer", instance.TurnPlayer },
				{ "GameOver", instance.GameOver ? "true" : "false" },
				{ "LastUploadDate", instance.LastUploadDate ?? instance.StartDate },
				{ "MiscData", instance.MiscData },
				{ "MiscDataCRC32", instance.MiscDataCRC32 }
			};
			if (instance.GameOver)
			{
				game["WinningSide"] = instance.WinningSide;
				game["GameOverDate"] = instance.GameOverDate;
			}
			games.Add(game);
		}
		return Json(games);
	}

	// Answers the stored bytes; errors can only be told by the HTTP status
	private IResult DownloadInstance(HttpContext context)
	{
		int errorCode;
		PBEMUser user = GetSessionUser(context, out errorCode);
		if (user == null)
			return Results.StatusCode(StatusCodes.Status401Unauthorized);
		PBEMInstance instance = FindInstance(context);
		if (instance == null)
			return Results.StatusCode(StatusCodes.Status404NotFound);
		if (!IsPlayer(instance, user))
			return Results.StatusCode(StatusCodes.Status403Forbidden);

		instance.LastDownloadDate = Now();
		return Results.Bytes(instance.File, "application/octet-stream");
	}

	// End of turn, progress saved, surrender or game over: the turn goes to PlayerNext
	private IResult UploadInstance(HttpContext context, byte[] body)
	{
		int errorCode;
		PBEMUser user = GetSessionUser(context, out errorCode);
		if (user == null)
			return Answer(errorCode);
		string playerNext = Query(context, "PlayerNext");
		string miscData = Query(context, "MiscData");
		string miscDataCRC32 = Query(context, "MiscDataCRC32");
		string crc32 = Query(context, "CRC32");
		int turnNum;
		if (Missing(playerNext, miscData, miscDataCRC32, Query(context, "GameOver"), Query(context, "Resigned")) || !int.TryParse(Query(context, "TurnNum"), out turnNum))
			return Answer(MissingParameters);
		PBEMInstance instance = FindInstance(context);
		if (instance == null)
			return Answer(MissingParameters);
		if (!IsPlayer(instance, user))
			return Answer(NotYourGame);
		// A retry of the last applied upload (its answer was lost) succeeds again without changes
		if (user.Login == instance.LastMovePlayer && turnNum == instance.TurnNum && crc32 == instance.CRC32)
			return Answer(Success);
		if (instance.GameOver)
			return Answer(GameAlreadyCompleted);
		if (!user.Login.Equals(instance.TurnPlayer, StringComparison.OrdinalIgnoreCase))
			return Answer(NotYourTurn);
		bool withFile = crc32 != null || Query(context, "FileSize") != null;
		errorCode = CheckFileAndMiscData(context, withFile ? body : null, miscData, miscDataCRC32);
		if (errorCode != Success)
			return Answer(errorCode);

		if (withFile)
		{
			instance.File = body;
			instance.CRC32 = crc32;
		}
		instance.MiscData = miscData;
		instance.MiscDataCRC32 = miscDataCRC32;
		instance.TurnNum = turnNum;
		instance.TurnPlayer = playerNext;
		instance.TurnSide = SideOf(instance, playerNext);
		instance.LastUploadDate = Now();
		instance.LastMovePlayer = user.Login;
		if (Query(context, "GameOver") == "1")
		{
			instance.GameOver = true;
			instance.GameOverDate = Now();
			instance.Status = "Finished";
			instance.Resigned = Query(context, "Resigned") == "1";
			instance.WinningSide = Query(context, "WinningSide") ?? (SideOf(instance, user.Login) == 1 ? "2" : "1");
		}
		return Answer(Success);
	}
	#endregion

	#region Helper methods

	private static string Query(HttpContext context, string key)
	{
		StringValues value;
		return context.Request.Query.TryGetValue(key, out value) ? value.ToString() : null;
	}

	private static bool Missing(params string[] values)
	{
		return values.Any(string.IsNullOrEmpty);
	}

	// The logged-in user; else null, with 42 when no session cookie is sent and 6 when it is unknown
	private PBEMUser GetSessionUser(HttpContext context, out int errorCode)
	{
		string cookie = context.Request.Cookies[CookieName];
		string login;
		if (string.IsNullOrEmpty(cookie) || !_state.Sessions.TryGetValue(cookie, out login))
		{
			errorCode = string.IsNullOrEmpty(cookie) ? CookieMissing : NotLoggedIn;
			return null;
		}
		errorCode = Success;
		return FindUser(login);
	}

	private PBEMUser FindUser(string login)
	{
		return _state.Users.FirstOrDefault(o => o.Login.Equals(login, StringComparison.OrdinalIgnoreCase));
	}

	private PBEMChallenge FindChallenge(HttpContext context, out int errorCode)
	{
		string challengeID = Query(context, "ChallengeID");
		PBEMChallenge challenge = _state.Challenges.FirstOrDefault(o => o.ChallengeID.ToString() == challengeID);
		errorCode = challengeID == null ? MissingParameters : challenge == null ? GeneralError : Success;
		return challenge;
	}

	private PBEMInstance FindInstance(HttpContext context)
	{
		string instanceID = Query(context, "InstanceID");
		return _state.Instances.FirstOrDefault(o => o.InstanceID.ToString() == instanceID);
	}

	private static bool IsPlayer(PBEMInstance instance, PBEMUser user)
	{
		return instance.Side1 == user.Login || instance.Side2 == user.Login;
	}

	private static int SideOf(PBEMInstance instance, string login)
	{
		return login.Equals(instance.Side2, StringComparison.OrdinalIgnoreCase) ? 2 : 1;
	}

	// FileSize and CRC32 are those of the bytes as sent (LZF-compressed); MiscDataCRC32 that of the unescaped MiscData
	private static int CheckFileAndMiscData(HttpContext context, byte[] body, string miscData, string miscDataCRC32)
	{
		if (body != null && body.Length.ToString() != Query(context, "FileSize"))
			return FileSizeError;
		if (body != null && Crc(body) != Query(context, "CRC32"))
			return Crc32CheckFailed;
		if (Crc(Encoding.UTF8.GetBytes(miscData)) != miscDataCRC32)
			return Crc32CheckFailed;
		return Success;
	}

	private static string Crc(byte[] bytes)
	{
		return Crc32.HashToUInt32(bytes).ToString();
	}

	private static string NewSerial()
	{
		string hex = Convert.ToHexString(RandomNumberGenerator.GetBytes(8));
		return hex.Substring(0, 4) + "-" + hex.Substring(4, 4) + "-" + hex.Substring(8, 4) + "-" + hex.Substring(12, 4);
	}

	private static string Now()
	{
		return DateTime.Now.ToString("yyyy-MM-dd HH:mm");
	}

	private static IResult Json(object value)
	{
		return Results.Text(JsonSerializer.Serialize(value, _jsonOptions), "application/json");
	}

	private static IResult Answer(int errorCode)
	{
		return Json(new Dictionary<string, string> { { "ErrorCode", errorCode.ToString() } });
	}
	#endregion
}
