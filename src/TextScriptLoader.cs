using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a map from string IDs to text out of an XML strings file. Each entry carries its text
/// directly or points by ID into a local or a global common text script. Both constructors load the
/// two common scripts first, because entries are resolved against them while the strings file is
/// parsed. GetString turns an integer key into text before the lookup.
/// </summary>
public class TextScriptLoader {
	private TextScriptLoaderAlphaNumKey _commonTextScriptLocal;
	private TextScriptLoaderAlphaNumKey _commonTextScriptGlobal;
	private Dictionary<string,string> _strings = new Dictionary<string, string>();

	public TextScriptLoader(TextAsset stringsFile,
	                        TextAsset CommonTextScriptLocal,
	                        TextAsset CommonTextScriptGlobal,
	                        string stringsFilename,
	                        string commonTextScriptLocalFilename,
	                        string commonTextScriptGlobalFilename) {
		_commonTextScriptLocal = new TextScriptLoaderAlphaNumKey(CommonTextScriptLocal, commonTextScriptLocalFilename);
		_commonTextScriptGlobal = new TextScriptLoaderAlphaNumKey(CommonTextScriptGlobal, commonTextScriptGlobalFilename);
		TextScriptLoaderInner( stringsFile.text );
	} // ctor
	
	public TextScriptLoader(string stringsFileContents,
	                        string commonTextScriptLocalFileContents,
	                        string commonTextScriptGlobalFileContents,
	                        string stringsFilename,
	                        string commonTextScriptLocalFilename,
	                        string commonTextScriptGlobalFilename) {
		_commonTextScriptLocal = new TextScriptLoaderAlphaNumKey(commonTextScriptLocalFileContents, commonTextScriptLocalFilename);
		_commonTextScriptGlobal = new TextScriptLoaderAlphaNumKey(commonTextScriptGlobalFileContents, commonTextScriptGlobalFilename);
		TextScriptLoaderInner( stringsFileContents );
	} // ctor

	private void TextScriptLoaderInner( string stringsFileContents ) {
		XmlDocument t_XmlDoc = new XmlDocument();
		// A null resolver stops the parser from fetching external resources such as DTDs.
		t_XmlDoc.XmlResolver = null;
		// Nothing catches errors here, so malformed XML throws out of the constructor.
		t_XmlDoc.LoadXml( stringsFileContents );
		XmlNodeList t_EntryNodes = t_XmlDoc.SelectNodes("Strings/String");
		// Go through all the entries in the xml file
		foreach( XmlNode t_EntriesNodeKid in t_EntryNodes ) {
			XmlElement t_Element = t_EntriesNodeKid as XmlElement;
			// Every String element needs an ID attribute, and a repeated ID makes Add throw.
			string t_Key = t_Element.Attributes["ID"].InnerText;
			// A Text attribute takes priority; without it, the CommonTextScriptType and TextID
			// attributes must be present.
			if( t_Element.HasAttribute( "Text" ) ) {
				_strings.Add( t_Key, t_EntriesNodeKid.Attributes[ "Text" ].InnerText );
			} else {
				string t_Type = t_EntriesNodeKid.Attributes[ "CommonTextScriptType" ].InnerText;
				string t_ID = t_EntriesNodeKid.Attributes[ "TextID" ].InnerText;
				string t_String = string.Empty;
				// Only the exact value "Local" selects the local script; any other type value goes
				// to the global one.
				if( t_Type == "Local" ) {
					t_String = _commonTextScriptLocal.GetString( t_ID );
				} else {
					t_String = _commonTextScriptGlobal.GetString( t_ID );
				}
				_strings.Add( t_Key, t_String );
			}

		}
	} // TextScriptLoaderInner

	public string GetString( int key ) {
		string t_String = string.Empty;
		// For example, GetString(5) looks up "5". On a miss, TryGetValue sets the out value to
		// null, so the method returns null rather than the empty string assigned above.
		_strings.TryGetValue( key.ToString(), out t_String );
		return t_String;
	} // GetString
} // Class TextScriptLoader
