using System;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Same ID-to-text lookup as the alphanumeric loader, but it keeps the file name for its log
/// messages. It also finds String elements at any depth.
/// </summary>
public class TextScriptLoaderNumKey {
	private string _filename;
	private Dictionary<string,string> _strings = new Dictionary<string, string>();

	public TextScriptLoaderNumKey( TextAsset stringsFile, string filename ) {
		_strings.Clear();
		_filename = filename;
		SetStringsFile( stringsFile );
	} // ctor

	public TextScriptLoaderNumKey( string fileContents, string filename ) {
		_strings.Clear();
		_filename = filename;
		SetStringsFile( fileContents );
	} // ctor

	public string GetString( string key ) {
		string t_String;
		if( _strings.TryGetValue( key, out t_String ) ) {
			return t_String;
		}
		Debug.LogError( _filename + " - Cannot find string with key: " + key );		
		return string.Empty;
	} // GetString
	
	public void SetStringsFile( TextAsset stringsFile ) {
		SetStringsFile( stringsFile.text );
	} // TextScriptLoaderNumKey - SetStringsFile

	public void SetStringsFile(string stringsFileContents) {
		XmlDocument t_XmlDoc = new XmlDocument();
		t_XmlDoc.XmlResolver = null;
		try {
			t_XmlDoc.LoadXml( stringsFileContents );
		}
		catch (XmlException e) {
			Debug.LogError( _filename + " - " + e.ToString() );
			return;
		}
		// GetElementsByTagName matches String elements anywhere in the document, unlike the
		// "Strings/String" path the other loaders use.
		XmlNodeList t_EntryNodes = t_XmlDoc.GetElementsByTagName("String");
		
		// Go through all the entries in the xml file
		foreach( XmlNode t_EntriesNodeKid in t_EntryNodes ) {
			// A String element that lacks ID or Text gets a null attribute here, and reading
			// InnerText then throws.
			string t_Key = t_EntriesNodeKid.Attributes[ "ID" ].InnerText;
			string t_String = t_EntriesNodeKid.Attributes[ "Text" ].InnerText;
			// Repeats are checked before adding: the first text is kept and each later one is
			// logged.
			if( _strings.ContainsKey( t_Key ) == false ) {
				_strings.Add( t_Key, t_String );
			} else {
				Debug.LogError( _filename + " - Trying to insert an already existing key: " + t_Key + "." );
			}
		}
	} // TextScriptLoaderNumKey - SetStringsFile
} // TextScriptLoaderNumKey
