/*
 * Computes a CRC32 for each XML data script in the application data folder and keeps it in a local
 * table keyed by relative path. The local table can be exported to XML under a player name, and
 * such an export can be read back into a separate external table. Initialize fills only the local
 * table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DamienG.Security.Cryptography;

public class DataScriptsCRC32Manager {
	private Dictionary<string, uint> _localDataScriptsCRC32Table = new Dictionary<string, uint>();
	private Dictionary<string, uint> _externalDataScriptsCRC32Table = new Dictionary<string, uint>();
	
	public DataScriptsCRC32Manager() {
	}
	
	public Dictionary<string, uint> LocalDataScriptsCRC32Table {
		get {
			return _localDataScriptsCRC32Table;
		}
	}
	
	public Dictionary<string, uint> ExternalDataScriptsCRC32Table {
		get {
			return _externalDataScriptsCRC32Table;
		}
	}
	
	public void Initialize() {
		BuildLocalDataScriptsCRC32Table();
	}
	
	/// <summary>
	/// The element is created on the given document but not appended to it, so the caller must
	/// insert it.
	/// </summary>
	public XmlElement ExportLocalDataScriptsCRC32TableAsXmlElement(XmlDocument xmlDocument, string playerName) {
		XmlElement dataScriptsCRC32TableRoot = xmlDocument.CreateElement("PlayerDataScriptsCRC32Table");
		dataScriptsCRC32TableRoot.SetAttribute("Name", playerName);
		foreach (KeyValuePair<string, uint> keyValuePair in _localDataScriptsCRC32Table) {
			XmlElement dataScriptNode = xmlDocument.CreateElement("PlayerDataScript");
			dataScriptNode.SetAttribute("Filename", keyValuePair.Key);
			dataScriptNode.SetAttribute("CRC32", keyValuePair.Value.ToString());
			dataScriptsCRC32TableRoot.AppendChild(dataScriptNode);
		}
		
		return dataScriptsCRC32TableRoot;
	}
	
	/// <summary>
	/// Clears the external table before reading. A repeated Filename throws from Dictionary.Add;
	/// otherwise the method returns true.
	/// </summary>
	public bool BuildExternalDataScriptsCRC32Table(XmlElement xmlElement) {
		XmlNodeList dataScriptNodesList = xmlElement.SelectNodes("PlayerDataScript");
		_externalDataScriptsCRC32Table.Clear();
		foreach (XmlNode dataScriptNode in dataScriptNodesList) {
			string filename = dataScriptNode.Attributes["Filename"].InnerText;
			uint crc32 = uint.Parse(dataScriptNode.Attributes["CRC32"].InnerText);
			_externalDataScriptsCRC32Table.Add(filename, crc32);
		}
		
		return true;
	}
	
	private void BuildLocalDataScriptsCRC32Table() {
		_localDataScriptsCRC32Table.Clear();
		
		string folder = Application.dataPath + "/Scripts/Data Scripts/";
		string[] files = Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories);
		for (int i = 0; i < files.Length; i++) {
			// Keys are paths below the data scripts folder, so files in subfolders keep their
			// subfolder prefix.
			string filename = files[i].Remove(0, folder.Length);
			StreamReader reader = new StreamReader(files[i]);
			string data = reader.ReadToEnd();
			reader.Close();
			uint crc32 = Crc32.Compute(StringUtils.GetBytes(data));
			_localDataScriptsCRC32Table.Add(filename, crc32);
		}
	}
}
