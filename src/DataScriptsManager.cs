/*
 * Loads data scripts by passing the "Data" prefix to the shared loader, so paths fall under
 * "Scripts/Data Scripts/".
 */
using UnityEngine;

public class DataScriptsManager : ScriptsManager {

	#region implemented abstract members of ScriptsManager

	public override string GetScript (string ScriptContainerName, string ScriptFileName, ScriptLocationType scriptLocationType) {
		return GetScriptInner( ScriptContainerName, ScriptFileName , "Data", scriptLocationType);
	}

	#endregion

}
