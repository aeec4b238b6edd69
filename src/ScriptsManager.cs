/*
 * Base for script loaders that read a script's text either from a file under the application data
 * folder or from Resources; subclasses supply the folder prefix.
 */
using UnityEngine;

public abstract class ScriptsManager : MonoBehaviour {
	public enum ScriptLocationType {
		ApplicationDataPathFolder,
		ResourcesFile
	}

	void Start() {

	} // Start

	public virtual void Initialize() {
	}
	public abstract string GetScript( string scriptContainerName, string scriptFilename, ScriptLocationType scriptLocationType );

	protected string GetScriptInner( string scriptContainerName, string scriptFilename, string dataOrTextPrefix, ScriptLocationType scriptLocationType) {
		// For example, container "Base", file "Names" and prefix "Data" give "Scripts/Data
		// Scripts/Base/Names".
		string t_PathToLoadFrom = "Scripts/" + dataOrTextPrefix + " Scripts/" + scriptContainerName + "/" + scriptFilename;

		if( scriptLocationType == ScriptLocationType.ApplicationDataPathFolder ) {
			try {
				// Only the file route appends ".xml"; Resources.Load takes the path without an
				// extension.
				System.IO.StreamReader t_Reader = new System.IO.StreamReader( Application.dataPath + "/" + t_PathToLoadFrom + ".xml" );
				return t_Reader.ReadToEnd();
			}
			catch( System.Exception t_E ) {
				// A read failure is logged, and the method falls through to return an empty
				// string.
				Debug.LogException( t_E );
			}			
		} else if( scriptLocationType == ScriptLocationType.ResourcesFile ) {
			return (Resources.Load( t_PathToLoadFrom ) as TextAsset).text;
		}
		return string.Empty;
	} // GetScriptInner
}
