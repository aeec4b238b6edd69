/*
 * When the Steam manager is initialized, Start logs the persona name. It then fills an auth
 * session buffer and begins a session against the user's own Steam ID. Finally it logs the app ID,
 * the license check, the achievement count and the state of two achievements. OnGUI draws buttons
 * that clear or set three achievements and log each result; the set buttons for two of them also
 * call StoreStats.
 */
using UnityEngine;

using Steamworks;

public class SteamScript : MonoBehaviour {
	
	void Start() {
		if (SteamManager.Initialized) {
			string name = SteamFriends.GetPersonaName();
			Debug.Log(name);
			
			uint TicketSize;
			// The buffer holds 1024 bytes; the number of bytes actually written comes back in
			// TicketSize.
			byte[] Ticket = new byte[1024];
			HAuthTicket Handle = SteamUser.GetAuthSessionTicket (Ticket, 1024, out TicketSize);
			Debug.Log ("SteamUser.GetAuthSessionTicket(Ticket, 1024, out pcbTicket) - " + Handle + " -- " + TicketSize);
			// A session begins only with a valid handle and a non-zero size.
			if (Handle != HAuthTicket.Invalid && TicketSize != 0) {
				EBeginAuthSessionResult m_Ticket = SteamUser.BeginAuthSession (Ticket, (int)TicketSize, SteamUser.GetSteamID ());
				Debug.Log ("SteamUser.BeginAuthSession(m_Ticket, " + (int)TicketSize + ", " + SteamUser.GetSteamID () + ") - " + m_Ticket);
			} else {
				Debug.Log ("Call GetAuthSessionTicket first!");
			}
			
			Debug.Log("App ID: " + SteamUtils.GetAppID());
			Debug.Log("SteamUser.UserHasLicenseForApp(SteamUser.GetSteamID(), SteamUtils.GetAppID()) : " + SteamUser.UserHasLicenseForApp(SteamUser.GetSteamID(), SteamUtils.GetAppID()));
			
			uint NumAchievements = SteamUserStats.GetNumAchievements();
			Debug.Log("Num achievements: " + NumAchievements);
			
			
			
			bool Achieved;
			// The same Achieved variable is reused for both lookups.
			SteamUserStats.GetAchievement("02_LUNAR_PROBE", out Achieved);
			Debug.Log("02_LUNAR_PROBE achieved: " + Achieved);
			
			SteamUserStats.GetAchievement("00_EARTH_ORB_SAT", out Achieved);
			Debug.Log("00_EARTH_ORB_SAT achieved: " + Achieved);
			Debug.Log("00_EARTH_ORB_SAT name: " + SteamUserStats.GetAchievementDisplayAttribute("00_EARTH_ORB_SAT", "name"));
		}
	}

	void OnGUI() {
		// Each button sits at a fixed screen rectangle 350 wide by 20 high, stacked down the left
		// edge.
		if (GUI.Button(new Rect(10, 10, 350, 20), "Clear Achievement 00_EARTH_ORB_SAT")) {
			Debug.Log("Clear achievement 00_EARTH_ORB_SAT: " + SteamUserStats.ClearAchievement("00_EARTH_ORB_SAT"));
		}
		if (GUI.Button(new Rect(10, 40, 350, 20), "Set Achievement 00_EARTH_ORB_SAT")) {
			Debug.Log("Set achievement 00_EARTH_ORB_SAT: " + SteamUserStats.SetAchievement("00_EARTH_ORB_SAT"));
		}
		
		if (GUI.Button(new Rect(10, 70, 350, 20), "Clear Achievement 02_LUNAR_PROBE")) {
			Debug.Log("Clear achievement 02_LUNAR_PROBE: " + SteamUserStats.ClearAchievement("02_LUNAR_PROBE"));
		}
		
		if (GUI.Button(new Rect(10, 100, 350, 20), "Set Achievement 02_LUNAR_PROBE")) {
			Debug.Log("Set achievement 02_LUNAR_PROBE: " + SteamUserStats.SetAchievement("02_LUNAR_PROBE"));
			Debug.Log("Store stats: " + SteamUserStats.StoreStats());
			
		}
		
		if (GUI.Button(new Rect(10, 130, 350, 20), "Clear Achievement MANNED_LUNAR_LANDING")) {
			Debug.Log("Clear achievement MANNED_LUNAR_LANDING: " + SteamUserStats.ClearAchievement("MANNED_LUNAR_LANDING"));
		}
		
		if (GUI.Button(new Rect(10, 170, 350, 20), "Set Achievement MANNED_LUNAR_LANDING")) {
			Debug.Log("Set achievement MANNED_LUNAR_LANDING: " + SteamUserStats.SetAchievement("MANNED_LUNAR_LANDING"));
			Debug.Log("Store stats: " + SteamUserStats.StoreStats());
		}
	}
}
