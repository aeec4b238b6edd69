/*
 * Builds resource paths under Prefabs/MsnCnfgDetails for mission configuration detail diagrams.
 */
using UnityEngine;

public class ResourcesPathProvider
{
	#region Public API Functions
	public static string GetMsnCnfgDetailMacroDiagramBasePath()
	{
		return "Prefabs/MsnCnfgDetails/";
	}
	
	/// <summary>
	/// Both numbers are zero-padded to two digits, the parts are joined with hyphens, and a
	/// trailing "+" is appended.
	/// </summary>
	public static string GetMsnCnfgDetailMicroDiagram(string pgmCtgID, string pgmID, int msnCnfgID, int season)
	{
		//e.g. "Prefabs/MsnCnfgDetails/CAS-FHR-09-07+";
		return "Prefabs/MsnCnfgDetails/" + pgmCtgID + "-" + pgmID + "-" + string.Format("{0:00}",msnCnfgID) + "-" + string.Format("{0:00}",season) + "+";
	}
	#endregion
}
