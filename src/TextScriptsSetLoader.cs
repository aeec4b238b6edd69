using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Merges several XML text scripts into one key-to-text map.
/// </summary>
public class TextScriptsSetLoader {
	Dictionary<string,string> _strings = new Dictionary<string, string>();
	
	public TextScriptsSetLoader(List<string> allTextScriptsContents) {
		foreach( string nextStdStrXmlStr in allTextScriptsContents ) {
			XmlDocument t_XmlDoc = new XmlDocument();
			t_XmlDoc.XmlResolver = null;
			// A malformed script throws out of the constructor.
			t_XmlDoc.LoadXml( nextStdStrXmlStr );
			XmlNodeList t_EntryNodes = t_XmlDoc.SelectNodes("Strings/String");
			// Go through all the entries in the xml file
			foreach( XmlNode t_EntriesNodeKid in t_EntryNodes ) {
				// Entries here use a "Key" attribute rather than "ID", and a key repeated in any
				// of the scripts makes Add throw.
				_strings.Add( t_EntriesNodeKid.Attributes[ "Key" ].InnerText, t_EntriesNodeKid.Attributes[ "Text" ].InnerText );
			}
		} // foreach text script
	} // TextScriptsSetLoader

	public string GetString( string key ) {
		string t_String = string.Empty;
		// On a miss, TryGetValue sets the out value to null, so null is returned.
		_strings.TryGetValue( key, out t_String );
		return t_String;
	} // GetString
} // Class TextScriptsSetLoader
