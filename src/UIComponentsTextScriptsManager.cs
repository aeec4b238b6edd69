using System;

using UnityEngine;

//The UIComponentsTextScriptsManager provides a way to load Text files FROM THE UI ITEMS to show strings to the user.
//This is mostly used to show debug information. In the rest of the system support it the
//GamePlayerScriptsManager
public class UIComponentsTextScriptsManager : MonoBehaviour
{
	#region Private Class Variables
	private string _scriptsContainerName;
	private string _scriptFilename;
	private ScriptsManager.ScriptLocationType _scriptLocationType = ScriptsManager.ScriptLocationType.ApplicationDataPathFolder;

	private TextScriptLoaderAlphaNumKey _stringsLoader;
	private TextScriptsManager _textScriptsManager;

	private bool m_InternalReferencesInitialized;
	#endregion

	#region Private Functions
	private void InitializeInternalReferences()
	{
		// Guards against subscribing to the language event more than once.
		if (m_InternalReferencesInitialized)
		{
			return;
		}

		//Find StringsFilesManager
		GameObject gameWorld = GameObject.Find("GameWorld");
		if(gameWorld == null)
		{
			Debug.LogError("GameWorld not found!");
			return;
		}
		
		_textScriptsManager = gameWorld.GetComponent<TextScriptsManager>();
		if(_textScriptsManager == null)
		{
			Debug.LogError("StringsFilesManager not found!");
			return;
		}

		// Lets a language change drop the loader so the next GetString reloads the file.
		_textScriptsManager._updateEvent += UpdateLanguageChange;

		m_InternalReferencesInitialized = true;
	}
	#endregion

	#region Public API Functions
	//This function will find the script, its container and initialize the String
	//file being used to load the strings.
	public void SetScriptContainerAndFileName(
		                string ScriptContainerName,
		                string ScriptFileName,
						ScriptsManager.ScriptLocationType scriptLocationType)
	{
		// Fails with a null reference if the references could not be found.
		InitializeInternalReferences();

		_scriptsContainerName = ScriptContainerName;
		_scriptFilename = ScriptFileName;
		_scriptLocationType = scriptLocationType;

		string fileText = _textScriptsManager.GetScript(_scriptsContainerName, _scriptFilename, scriptLocationType);

		//Create the string loader for the text file
		_stringsLoader = new TextScriptLoaderAlphaNumKey(fileText, _scriptFilename);
	}

	public void UpdateLanguageChange(object sender)
	{
		//force recreation of script
		_stringsLoader = null;
	}

	//This function will search for a specific string existing in the string file.
	//The file format (Read TextScriptLoaderCommaKey.cs file for more information):
	//AlphanumeramKeyString, CommaText
	//Return "" if string not found.
	public string GetString(string Key)
	{
		if (_stringsLoader == null)
		{
			// On reload the file is read from the location given at setup.
			_stringsLoader = new TextScriptLoaderAlphaNumKey(
				_textScriptsManager.GetScript(
					_scriptsContainerName,
					_scriptFilename,
					_scriptLocationType), _scriptFilename);
		}

		return _stringsLoader.GetString(Key);
	}
	#endregion
}
