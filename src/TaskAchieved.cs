/*
 * Records an achieved task: its ID, a count of active periods remaining, and a list of MsnCmp IDs
 * marked as avoided. It saves and loads them as one XML element.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class TaskAchieved {
	private string _ID;
	private int _activePeriodsRemaining;
	private List<string> _msnCmpsAvoidedIDs = new List<string>();
    	
	public TaskAchieved() {
	}
	
	public string ID {
		get {
			return _ID;
		}
		
		set {
			_ID = value;
		}
	}
	
	public int ActivePeriodsRemaining {
		get {
			return _activePeriodsRemaining;
		}
		
		set {
			_activePeriodsRemaining = value;
		}
	}
	
	public List<string> MsnCmpsAvoidedIDs {
		get {
			return _msnCmpsAvoidedIDs;
		}
	}
	
	public void AddMsnCmpAvoidedID(string msnCmpID) {
		_msnCmpsAvoidedIDs.Add(msnCmpID);
	}
	
	/// <summary>
	/// Produces a TaskAchieved element with ID and ActivePeriodsRemaining attributes and a
	/// MsnCmpsAvoidedIDs child holding one MsnCmpAvoidedID element per ID, which is the layout
	/// LoadData reads back. The element is returned without being attached to the document.
	/// </summary>
	public XmlElement SaveData(XmlDocument doc) {
		XmlElement taskAchievedNode = doc.CreateElement("TaskAchieved");
		taskAchievedNode.SetAttribute("ID", _ID);
		taskAchievedNode.SetAttribute("ActivePeriodsRemaining", _activePeriodsRemaining.ToString());
		
		XmlElement msnCmpAvoidedIDsNode = doc.CreateElement("MsnCmpsAvoidedIDs");
		foreach (string msnCmpAvoidedID in _msnCmpsAvoidedIDs) {
			XmlElement msnCmpAvoidedIDNode = doc.CreateElement("MsnCmpAvoidedID");
			msnCmpAvoidedIDNode.InnerText = msnCmpAvoidedID.ToString();
			msnCmpAvoidedIDsNode.AppendChild(msnCmpAvoidedIDNode);
		}
		
		taskAchievedNode.AppendChild(msnCmpAvoidedIDsNode);
		
		return taskAchievedNode;
	}
	
	/// <summary>
	/// Adds the loaded IDs to those already in the list rather than replacing them. A missing
	/// attribute throws, because Attributes yields null for it.
	/// </summary>
	public void LoadData(XmlNode xmlNode) {
		_ID = xmlNode.Attributes["ID"].InnerText;
		_activePeriodsRemaining = int.Parse(xmlNode.Attributes["ActivePeriodsRemaining"].InnerText);
		XmlNodeList msnCmpAvoidedIDNodeList = xmlNode.SelectNodes("MsnCmpsAvoidedIDs/MsnCmpAvoidedID");
		foreach (XmlNode msnCmpAvoidedIDNode in msnCmpAvoidedIDNodeList) {
			_msnCmpsAvoidedIDs.Add(msnCmpAvoidedIDNode.InnerText);
		}
	}
}
