/*
 * Base for the game managers. It holds references to the data and text script managers and
 * subscribes the subclass's UpdateLanguageChange to the text manager's update event. It also
 * offers lookups that read an XML attribute named after the difficulty level.
 */
using UnityEngine;
using System.Xml;

public abstract class CoreManager : MonoBehaviour {
	protected DataScriptsManager _dataScriptsManagerScriptRef;
	protected TextScriptsManager _textScriptsManagerScriptRef;
	
	public abstract void Initialize(SPMRandom spmRandom, GameWorld gameWorld, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel);
	public abstract void UpdateLanguageChange(object sender);
	public abstract void Reset();
	
	protected CoreManager() {
	}
	
	void Start () {
	
	}
	
	/// <summary>
	/// Must run before Initialize. If either reference is null, it logs and returns before
	/// subscribing; calling it twice subscribes the handler twice.
	/// </summary>
	public void SetupInternalReferences(DataScriptsManager dataScriptsManager, TextScriptsManager textScriptsManager) {
		_dataScriptsManagerScriptRef = dataScriptsManager;
		if (_dataScriptsManagerScriptRef == null) {
            Debug.LogError("DataScriptsManager not found!");
			return;
		}
		
		_textScriptsManagerScriptRef = textScriptsManager;
		if (_textScriptsManagerScriptRef == null) {
            Debug.LogError("StringsFilesManager not found!");
			return;
		}
		
		_textScriptsManagerScriptRef._updateEvent += UpdateLanguageChange;
	}
	
	/// <summary>
	/// A GSA player passes every element; any other agency passes only elements of its own agency.
	/// </summary>
	protected bool ElementPassesSpaceAgencyTest(SpaceAgencyT playerSpaceAgency, SpaceAgencyT elementSpaceAgency) {
		return playerSpaceAgency == SpaceAgencyT.GSA || playerSpaceAgency == elementSpaceAgency;
	}

	protected int GetIntValueFromAttribute(XmlElement xmlElement, DifficultyLevelT difficultyLevel) {
		// The attribute name is "Value" plus the enum's integer, so a difficulty whose value is 2
		// reads Value2. A missing attribute is logged and yields 0.
		string attributestring = "Value" + ((int) difficultyLevel).ToString();
		if (xmlElement.HasAttribute(attributestring)) {
			return int.Parse(xmlElement.Attributes[attributestring].InnerText);
		}
		Debug.LogError("Cannot find attribute " + attributestring);
		return 0;
	}
	
	protected float GetFloatValueFromAttribute(XmlElement xmlElement, DifficultyLevelT difficultyLevel) {
		string attributestring = "Value" + ((int) difficultyLevel).ToString();
		if (xmlElement.HasAttribute(attributestring)) {
			return float.Parse(xmlElement.Attributes[attributestring].InnerText);
		}
		Debug.LogError("Cannot find attribute " + attributestring);
		return 0;
	}
}
