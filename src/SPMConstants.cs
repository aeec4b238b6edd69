/// <summary>
/// Version information of this build. Version numbers are dotted numbers ("1.0.0").
/// </summary>
public static class SPMConstants
{
	public const string VersionNumber = "1.0.0";
	public const string BuildDate = "2025-01-01";

	/// <summary>
	/// The version as one int (major * 10000 + minor * 100 + patch); used as the asset bundle cache
	/// version, so it must grow with every release.
	/// </summary>
	public static readonly int HashedVersionNumber = HashVersionNumber(VersionNumber);

	public static string FullVersionInfo()
	{
		return "Version " + VersionNumber + " (" + BuildDate + ")";
	}

	/// <summary>
	/// Compares the dotted parts as numbers, so "1.10" is greater than "1.9"; a missing part counts as
	/// 0.
	/// </summary>
	public static bool IsVersionNumberAEqualOrGreaterThanVersionNumberB(string versionNumberA, string versionNumberB)
	{
		string[] partsA = versionNumberA.Split('.');
		string[] partsB = versionNumberB.Split('.');
		for (int i = 0; i < partsA.Length || i < partsB.Length; i++)
		{
			int partA = i < partsA.Length ? int.Parse(partsA[i]) : 0;
			int partB = i < partsB.Length ? int.Parse(partsB[i]) : 0;
			if (partA != partB)
			{
				return partA > partB;
			}
		}

		return true;
	}

	private static int HashVersionNumber(string versionNumber)
	{
		int hashedVersionNumber = 0;
		foreach (string part in versionNumber.Split('.'))
		{
			hashedVersionNumber = hashedVersionNumber * 100 + int.Parse(part);
		}

		return hashedVersionNumber;
	}
}
