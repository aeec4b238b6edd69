// Stands in for Steamworks.NET (namespace Steamworks): only the calls the game makes. There is no
// Steam client here, so every call answers "not running, no licence" unless a test granted the
// licence with SteamManager.GrantLicenceForTests().
using System.Collections.Generic;

namespace Steamworks
{
	public struct CSteamID
	{
		public ulong m_SteamID;

		public CSteamID(ulong steamID)
		{
			m_SteamID = steamID;
		}

		public override string ToString()
		{
			return m_SteamID.ToString();
		}
	}

	public struct AppId_t
	{
		public uint m_AppId;

		public AppId_t(uint appId)
		{
			m_AppId = appId;
		}

		public override string ToString()
		{
			return m_AppId.ToString();
		}
	}

	public struct HAuthTicket
	{
		public static readonly HAuthTicket Invalid = new HAuthTicket(0);

		public uint m_HAuthTicket;

		public HAuthTicket(uint value)
		{
			m_HAuthTicket = value;
		}

		public static bool operator ==(HAuthTicket a, HAuthTicket b)
		{
			return a.m_HAuthTicket == b.m_HAuthTicket;
		}

		public static bool operator !=(HAuthTicket a, HAuthTicket b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is HAuthTicket && this == (HAuthTicket)obj;
		}

		public override int GetHashCode()
		{
			return m_HAuthTicket.GetHashCode();
		}

		public override string ToString()
		{
			return m_HAuthTicket.ToString();
		}
	}

	public enum EBeginAuthSessionResult
	{
		k_EBeginAuthSessionResultOK = 0,
		k_EBeginAuthSessionResultInvalidTicket = 1,
	}

	public enum EUserHasLicenseForAppResult
	{
		k_EUserHasLicenseResultHasLicense = 0,
		k_EUserHasLicenseResultDoesNotHaveLicense = 1,
		k_EUserHasLicenseResultNoAuth = 2,
	}

	public static class SteamUser
	{
		private const int TicketSize = 8;

		public static HAuthTicket GetAuthSessionTicket(byte[] pTicket, int cbMaxTicket, out uint pcbTicket)
		{
			if (!SteamManager.Initialized)
			{
				pcbTicket = 0;
				return HAuthTicket.Invalid;
			}
			for (int i = 0; i < TicketSize && i < cbMaxTicket; i++)
			{
				pTicket[i] = (byte)(i + 1);
			}
			pcbTicket = TicketSize;
			return new HAuthTicket(1);
		}

		public static EBeginAuthSessionResult BeginAuthSession(byte[] pAuthTicket, int cbAuthTicket, CSteamID steamID)
		{
			return SteamManager.Initialized && cbAuthTicket > 0 ? EBeginAuthSessionResult.k_EBeginAuthSessionResultOK : EBeginAuthSessionResult.k_EBeginAuthSessionResultInvalidTicket;
		}

		public static CSteamID GetSteamID()
		{
			return new CSteamID(SteamManager.Initialized ? 1UL : 0UL);
		}

		/// <summary>
		/// Both arguments are ignored and the answer comes from the licence flag alone, whereas
		/// Steamworks checks that user's licence for that app.
		/// </summary>
		public static EUserHasLicenseForAppResult UserHasLicenseForApp(CSteamID steamID, AppId_t appID)
		{
			return SteamManager.Initialized ? EUserHasLicenseForAppResult.k_EUserHasLicenseResultHasLicense : EUserHasLicenseForAppResult.k_EUserHasLicenseResultDoesNotHaveLicense;
		}
	}

	public static class SteamFriends
	{
		public static string GetPersonaName()
		{
			return "LocalPlayer";
		}
	}

	public static class SteamUtils
	{
		public static AppId_t GetAppID()
		{
			// The SDK's sample application id.
			return new AppId_t(480);
		}
	}

	public static class SteamUserStats
	{
		// Achievements set in this process; cleared by SteamManager.RevokeLicence.
		internal static readonly HashSet<string> Achieved = new HashSet<string>();

		/// <summary>
		/// Only achievements set in this process are counted, whereas Steamworks counts every
		/// achievement defined for the app.
		/// </summary>
		public static uint GetNumAchievements()
		{
			return (uint)Achieved.Count;
		}

		/// <summary>
		/// This returns true for any name once the licence is granted, whereas Steamworks returns
		/// false for a name the app does not define.
		/// </summary>
		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			pbAchieved = Achieved.Contains(pchName);
			return SteamManager.Initialized;
		}

		public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
		{
			return pchKey == "name" ? pchName : string.Empty;
		}

		public static bool SetAchievement(string pchName)
		{
			if (!SteamManager.Initialized)
			{
				return false;
			}
			Achieved.Add(pchName);
			return true;
		}

		public static bool ClearAchievement(string pchName)
		{
			if (!SteamManager.Initialized)
			{
				return false;
			}
			Achieved.Remove(pchName);
			return true;
		}

		public static bool StoreStats()
		{
			return SteamManager.Initialized;
		}
	}
}
