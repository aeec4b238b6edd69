using System;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Loads ID-to-text pairs from an XML strings file and returns them by string ID. It logs bad input
/// instead of throwing. Calling SetStringsFile again adds to the same map.
/// </summary>
public class TextScriptLoaderAlphaNumKey {
	private Dictionary<string,string> _strings = new Dictionary<string, string>();

	public TextScriptLoaderAlphaNumKey( TextAsset StringsFile, string filename ) {
		_strings.Clear();
		SetStringsFile( StringsFile, filename );
	} // ctor

	public TextScriptLoaderAlphaNumKey( string stringsFileContents, string filename ) {
		_strings.Clear();
		SetStringsFile( stringsFileContents, filename );
	} // ctor

	public string GetString( string id ) {
		string t_String;
		if( _strings.TryGetValue( id, out t_String ) ) {
			return t_String;
		}
		// A missing ID is logged and yields an empty string.
		Debug.LogError( "Cannot find requested key: " + id );
		return string.Empty;
	} // GetString

	public void SetStringsFile(TextAsset stringsFile, string filename ) {
		SetStringsFile( stringsFile.text, filename );
	}

	public void SetStringsFile(string stringFileContents, string filename ) {
		XmlDocument t_XmlDoc = new XmlDocument();
		t_XmlDoc.XmlResolver = null;
		try {
			// Unparseable XML is logged with the file name and leaves the map unchanged.
			t_XmlDoc.LoadXml( stringFileContents );
		}
		catch (Exception e) {
			Debug.LogError(filename + " - " + e.ToString() );
			return;
		}
			
		XmlNodeList t_EntryNodes = t_XmlDoc.SelectNodes("Strings/String");
		// Go through all the entries in the xml file
		foreach( XmlNode t_EntriesNodeKid in t_EntryNodes ) {
			try {
				// Errors are caught per entry, so one bad entry does not stop the rest; for a
				// repeated ID, the first text is kept.
				_strings.Add( t_EntriesNodeKid.Attributes[ "ID" ].InnerText, t_EntriesNodeKid.Attributes[ "Text" ].InnerText );
			}
			catch( Exception e ) {
				Debug.LogError( "Failed when trying to add key: " + t_EntriesNodeKid.Attributes[ "ID" ].InnerText + ". " + e.ToString() );
			}
		}
	}
}
