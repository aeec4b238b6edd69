/*
 * Loads language-specific text scripts and caches each one by container and file name. Subscribers
 * are notified whenever the language is set. Initialize takes the language from PlayerPrefs, with
 * "EN" as the default.
 */
using System;

public class TextScriptsManager : ScriptsManager {
    public delegate void UpdateHandler(object sender);
    public event UpdateHandler _updateEvent;

	string _currLanguageName;
	System.Collections.Generic.Dictionary<string, string> _scriptsContents = new System.Collections.Generic.Dictionary<string, string>();

	#region implemented abstract members of ScriptManager
	public override void Initialize () {
		base.Initialize ();
		
		SetLanguage( UnityEngine.PlayerPrefs.GetString( "Language", "EN" ) );
	}

	public override string GetScript (string scriptContainerName, string scriptFilename, ScriptLocationType scriptLocationType )
	{
		// The cache key leaves out the language, which is why SetLanguage clears the cache when
		// the language changes.
		string t_ContentsCacheName = scriptContainerName + "-" + scriptFilename;

		string t_ScriptContents = string.Empty;
		if( !_scriptsContents.TryGetValue( t_ContentsCacheName, out t_ScriptContents ) ) {
			// For example, container "Menu", file "Strings" and language "EN" load "Scripts/Text
			// Scripts/Menu/EN/StringsEN".
			scriptContainerName = scriptContainerName + "/" + _currLanguageName;
			scriptFilename += _currLanguageName;
			t_ScriptContents = GetScriptInner( scriptContainerName, scriptFilename, "Text", scriptLocationType );
			// A failed load caches an empty string too, so it is not retried until the language
			// changes.
			_scriptsContents.Add( t_ContentsCacheName, t_ScriptContents );
		}
		return t_ScriptContents;
	} // GetScript

	#endregion

	public string GetLanguage() {
		return _currLanguageName;
	}
	
	public void SetLanguage( string languageName ) {
		UnityEngine.Debug.Log("Setting the language to: " + languageName );

		// Setting the same language keeps the cache, but Notify still fires.
		if( !languageName.Equals( _currLanguageName ) ) {
			_scriptsContents.Clear();
		}
		
		_currLanguageName = languageName;
		Notify();
	}

	private void Notify() {
		// If the receiver has registered itself
		// with the event, then notify it.
		if (_updateEvent != null) {
			// Subscribers receive this manager as the sender.
			_updateEvent(this);
		}
	}
}
