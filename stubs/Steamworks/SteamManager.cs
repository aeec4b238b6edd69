// Stands in for the SteamManager behaviour that comes with Steamworks.NET. No Steam client runs
// here, so it is never initialized; only a test may grant the licence (no option, setting or date can).
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	private static bool _licenceGranted;

	public static bool Initialized
	{
		get { return _licenceGranted; }
	}

	public static void GrantLicenceForTests()
	{
		_licenceGranted = true;
	}

	public static void RevokeLicence()
	{
		_licenceGranted = false;
		Steamworks.SteamUserStats.Achieved.Clear();
	}
}
