/*
 * Loads Unity asset bundles from the game's AssetBundles folder through the versioned WWW cache
 * and hands objects from them to callers through callbacks. StartLoadingProcess starts a coroutine
 * that preloads a fixed list of bundles in order and counts progress in NumResourcesLoaded, which
 * loading screens can compare with NumResourcesToLoad. Every public getter builds a bundle name
 * and an object name from its arguments and starts RetrieveAssetBundleInner, which reuses a bundle
 * already in _loadedAssetBundles or loads it on demand. On 16:9 screens some bundle names get a
 * "-16.9" suffix, so the same getter reads different files depending on the current resolution.
 * Audio is loaded the same way but inserted into AudioController instead of being returned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// This class is responsible for loading scene assets from asset bundles. 
/// </summary>
public class AssetsProvider : MonoBehaviour
{
	/// <summary>
	/// Bundle names are paths relative to the AssetBundles folder without the ".unity3d" extension;
	/// the ones added to _assetBundlesForWidescreen also get a "-16.9" suffix on widescreen.
	/// </summary>
	const string MainMenuAssetBundleName = "MainMenu";
	const string InGameBaseScreenAssetBundleName = "In-gameBasescreen";
	const string AssignmentsAssetBundleName = "Assignments";
	const string FillerPanelsAssetBundleName = "FillerPanels";
	const string FillerPanelsNewsScreenAssetBundleName = "FillerPanelsNewsScreen";
	const string ProgramCategoriesAssetBundleName = "ProgramCategories";
	const string ProgramsAssetBundleName = "Programs";
	const string MissionConfigurationsAssetBundleName = "MissionConfigurations";
	const string MissionComponentsAssetBundleName = "MissionComponents";
	const string GoalsAssetBundleName = "Goals";
	const string NewsItemsAssetBundleName = "NewsItems";
	const string IconsAndButtonsAssetBundleName = "IconsAndButtons";
	const string SpaceComplexAssetBundleName = "SpaceComplex";
	const string RDResultsAssetsBundleName = "RDResults";
	const string RDResultsThumbnailsBundleName = "RDResultsThumbnails";
	const string MissionConfigurationDiagramsBundleName = "MissionConfigurationDiagrams";
	
	/// <summary>
	/// Cache of bundles already opened, keyed by the final name including any widescreen suffix;
	/// nothing in this class unloads them, so they stay open for the life of the component.
	/// </summary>
	Dictionary <string, AssetBundle> _loadedAssetBundles = new Dictionary <string, AssetBundle> ();
	/// <summary>
	/// Base names whose files exist in a separate 16:9 version; checked by
	/// GetAssetBundleSuffixBasedOnCurrentResolution before the suffix is appended.
	/// </summary>
	HashSet<string> _assetBundlesForWidescreen = new HashSet<string>();

	/// <summary>
	/// Target value for a progress display; on widescreen it matches the 20 increments made by
	/// InitializeAssetBundles.
	/// </summary>
	public int NumResourcesToLoad;
	bool _initializationComplete = false;
	/// <summary>
	/// Progress counter advanced by InitializeAssetBundles after each awaited preload group; getter
	/// calls made later do not change it.
	/// </summary>
	int _numResourcesLoaded = 0;
	/// <summary>
	/// Directory listing of the news item bundles, read once on first use by GetNewsItemTexture and
	/// reused afterwards, so files added later are not seen.
	/// </summary>
	string[] allNewsItemsTexturesFiles;

	/// <summary>
	/// Entry point for the preload; call it once, because each call adds the widescreen names again
	/// (harmless in a HashSet) and starts a second preload coroutine.
	/// </summary>
	public void StartLoadingProcess()
	{
		// The resource count is fixed here from the resolution at start-up;
		// RunningWidescreenResolution is checked again inside the coroutine, so both must agree
		// for the progress to reach the target.
		if (RunningWidescreenResolution())
		{
			NumResourcesToLoad = 20;
		}
		else
		{
			NumResourcesToLoad = 16;
		}

		// The widescreen set must be filled before any load starts, since the suffix lookup in
		// RetrieveAssetBundleInner reads it.
		InitializeAssetBundlesForWidescreenHashSet();
		StartCoroutine(InitializeAssetBundles());
	}

	private void InitializeAssetBundlesForWidescreenHashSet()
	{
		_assetBundlesForWidescreen.Add(InGameBaseScreenAssetBundleName);
		_assetBundlesForWidescreen.Add(MainMenuAssetBundleName);
		_assetBundlesForWidescreen.Add(RDResultsAssetsBundleName);
		_assetBundlesForWidescreen.Add(MissionConfigurationDiagramsBundleName);
	}

	public bool InitializationComplete
	{
		get { return _initializationComplete; }
	}

	public int NumResourcesLoaded
	{
		get { return _numResourcesLoaded; }
	}

	/// <summary>
	/// Preloads bundles one after another, each awaited, so a later bundle only starts once the
	/// previous one is open; InitializationComplete turns true only at the end.
	/// </summary>
	IEnumerator InitializeAssetBundles()
	{
  		// Always download base screen and main menu bundle
		IniParser iniParser = new IniParser( Application.dataPath + "/settings.ini");
		// int.Parse throws if the stored value is not an integer, which would stop the whole
		// preload before any bundle is loaded.
		int cachedABVersionNumber = int.Parse( iniParser.GetSetting("AssetsProvider", "CachedAssetBundlesVersionNumber") );
		// A stored version lower than the current hashed version means the cached bundles were
		// built for an older build, so the whole Unity cache is dropped before anything is loaded
		// with the new version number.
		if (cachedABVersionNumber < SPMConstants.HashedVersionNumber)
		{
			Debug.Log( "Current asset bundles cache version number is " + cachedABVersionNumber + ". Cleaning cache." );
			Caching.CleanCache();
		}
		
		string assetToLoad = string.Empty;

		// Twenty silhouette bundles (F001 to F010 and M001 to M010) are opened with no callback,
		// only to fill _loadedAssetBundles; these coroutines are not awaited and are not counted
		// in the progress.
		for (int i = 1; i <= 10; i++)
		{
			GetPortraitSilhouette(PersonnelManager.EmployeeTypeT.ASTRONAUTS, Employee.SexT.F, i, null);
		}
		for (int i = 1; i <= 10; i++)
		{
			GetPortraitSilhouette(PersonnelManager.EmployeeTypeT.ASTRONAUTS, Employee.SexT.M, i, null);
		}

		// The three theme clips are loaded one after another and inserted into the AudioController
		// "MainPlaylist" category; together they count as a single resource.
		yield return StartCoroutine (RetrieveAudioClipFromAssetBundleAndInsertInAudioController("Music/MainPlaylist/MainTheme", "MainPlaylist", "MainTheme", "MainTheme", null, ThreadPriority.Normal));
		yield return StartCoroutine (RetrieveAudioClipFromAssetBundleAndInsertInAudioController("Music/MainPlaylist/NewsScreen", "MainPlaylist", "NewsScreen", "NewsScreen", null, ThreadPriority.Normal));
		yield return StartCoroutine (RetrieveAudioClipFromAssetBundleAndInsertInAudioController("Music/MainPlaylist/RDResultsTheme", "MainPlaylist", "RDResultsTheme", "RDResultsTheme", null, ThreadPriority.Normal));
		_numResourcesLoaded++;


		// MainMenu
		yield return StartCoroutine (RetrieveAssetBundle (MainMenuAssetBundleName, null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;

		// NewsItems
		yield return StartCoroutine (RetrieveAssetBundle (NewsItemsAssetBundleName, null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;
	
		// SpaceComplexGSA
		yield return StartCoroutine (RetrieveAssetBundle ("SpaceComplex-GSA", null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;
		// SpaceComplexNASA
		yield return StartCoroutine (RetrieveAssetBundle ("SpaceComplex-NASA", null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;
		// SpaceComplexSoviet
		yield return StartCoroutine (RetrieveAssetBundle ("SpaceComplex-Soviet", null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;

			// Base Screen        
		yield return StartCoroutine (RetrieveAssetBundle (InGameBaseScreenAssetBundleName, null, "", "", ThreadPriority.High));
		// Base screen and assignments are awaited back to back but count as one resource.
		yield return StartCoroutine (RetrieveAssetBundle (AssignmentsAssetBundleName, null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;

		// Filler panel bundles are preloaded only on widescreen; on other screens a later getter
		// call still loads them on demand.
		if(RunningWidescreenResolution())
		{
			// FillerPanels
			yield return StartCoroutine (RetrieveAssetBundle (FillerPanelsAssetBundleName, null, "", "", ThreadPriority.High));
			_numResourcesLoaded++;

			// FillerPanelsNewsScreen
			yield return StartCoroutine (RetrieveAssetBundle (FillerPanelsNewsScreenAssetBundleName, null, "", "", ThreadPriority.High));
			_numResourcesLoaded++;
		}
		
		// ProgramCategories
		yield return StartCoroutine (RetrieveAssetBundle (ProgramCategoriesAssetBundleName, null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;

		// Programs
		yield return StartCoroutine (RetrieveAssetBundle (ProgramsAssetBundleName, null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;
		
		// MissionConfigurations
		yield return StartCoroutine (RetrieveAssetBundle (MissionConfigurationsAssetBundleName, null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;
		
		// MissionComponents
		yield return StartCoroutine (RetrieveAssetBundle (MissionComponentsAssetBundleName, null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;
		
		// Goals
		yield return StartCoroutine (RetrieveAssetBundle (GoalsAssetBundleName, null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;

		// Icons and Buttons
		yield return StartCoroutine (RetrieveAssetBundle (IconsAndButtonsAssetBundleName, null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;
		
		// RD Results Thumbnails
		yield return StartCoroutine (RetrieveAssetBundle (RDResultsThumbnailsBundleName, null, "", "", ThreadPriority.High));
		_numResourcesLoaded++;
		
		// RD Results Assets
		if(RunningWidescreenResolution())
		{
			// On widescreen the RD results art is split over four files; the "1" to "4" become
			// part of the name, e.g. "RDResults" + "3" + "-16.9" gives "RDResults3-16.9", the same
			// names GetRDResultsMissionComponentDiagram builds.
			yield return StartCoroutine (RetrieveAssetBundle (RDResultsAssetsBundleName, null, "", "1", ThreadPriority.High));
			_numResourcesLoaded++;
			yield return StartCoroutine (RetrieveAssetBundle (RDResultsAssetsBundleName, null, "", "2", ThreadPriority.High));
			_numResourcesLoaded++;
			yield return StartCoroutine (RetrieveAssetBundle (RDResultsAssetsBundleName, null, "", "3", ThreadPriority.High));
			_numResourcesLoaded++;
			yield return StartCoroutine (RetrieveAssetBundle (RDResultsAssetsBundleName, null, "", "4", ThreadPriority.High));
			_numResourcesLoaded++;
		}
		else
		{
			// Without widescreen the prefix is ignored by the suffix lookup, so this loads the
			// single file "RDResults".
			yield return StartCoroutine (RetrieveAssetBundle (RDResultsAssetsBundleName, null, "", "", ThreadPriority.High));
			_numResourcesLoaded++;
		}
		
		_initializationComplete = true;

		// The new cache version is written only after every awaited load has finished; if the game
		// stops earlier, the old number remains and the cache is cleaned again on the next start.
		iniParser.AddSetting("AssetsProvider", "CachedAssetBundlesVersionNumber", SPMConstants.HashedVersionNumber.ToString() );
		iniParser.SaveSettings();

		yield return null;
	}

	/// <summary>
	/// Loads any object by name, not only textures, from any bundle path; the callback receives a
	/// UnityEngine.Object and is not called if the bundle or object cannot be loaded.
	/// </summary>
	public void GetTextureByName( string assetBundleName, string textureName, Action <UnityEngine.Object> result )
	{
		StartCoroutine (RetrieveAssetBundle (assetBundleName, result, textureName, "", ThreadPriority.Normal));
	}

	#region RD Results
		
	/// <summary>
	/// Picks one of four RD results files by the first character of the ID: 'A' to 'I' gives "1",
	/// 'J' to 'O' gives "2", 'P' to 'R' gives "3" and every other character gives "4". For example
	/// "K12" gives "2", and on widescreen the object "MsnCmpRDLrg_K12" is read from
	/// "RDResults2-16.9". An empty ID throws on msnCmpID[0].
	/// </summary>
	public void GetRDResultsMissionComponentDiagram(string msnCmpID, Action<UnityEngine.Object> result)
	{
		string compressedFilesSubfolderSuffix;
		if(msnCmpID[0] >= 'A' && msnCmpID[0] < 'J')
		{
			compressedFilesSubfolderSuffix = "1";
		}
		else if(msnCmpID[0] >= 'J' && msnCmpID[0] < 'P')
		{
			compressedFilesSubfolderSuffix = "2";
		}
		else if(msnCmpID[0] >= 'P' && msnCmpID[0] <= 'R')
		{
			compressedFilesSubfolderSuffix = "3";
		}
		else // S, T and U
		{
			compressedFilesSubfolderSuffix = "4";
		}

		// On non-widescreen screens the subfolder suffix is dropped by the suffix lookup, so every
		// ID reads from the single "RDResults" file.
		StartCoroutine(RetrieveAssetBundle(RDResultsAssetsBundleName, result, "MsnCmpRDLrg_" + msnCmpID, compressedFilesSubfolderSuffix));
	}

	public void GetRDResultsMissionComponentThumbnail(string msnCmpID, Action<UnityEngine.Object> result)
	{
		StartCoroutine(RetrieveAssetBundle(RDResultsThumbnailsBundleName, result, "MsnCmpRDSml_" + msnCmpID));
	}

	#endregion

	#region Assigments

	public void GetEmployeeAssignmentEmptyTexture( Action <UnityEngine.Object> result )
	{ 
		StartCoroutine (RetrieveAssetBundle (AssignmentsAssetBundleName, result, "AssignmentEmptyEntry")); 
	}
	
	public void GetEmployeeAssignmentInRestSeasonTexture( Action <UnityEngine.Object> result )
	{ 
		StartCoroutine (RetrieveAssetBundle (AssignmentsAssetBundleName, result, "AssignmentInRestSeasonEntry")); 
	}
	
	public void GetEmployeeAssignmentInBasicTrainingTexture( Action <UnityEngine.Object> result )
	{ 
		StartCoroutine (RetrieveAssetBundle (AssignmentsAssetBundleName, result, "AssignmentInBasicTrainingEntry")); 
	}
	
	/// <summary>
	/// The asset name joins the employee type name and the employee's advanced training specialty
	/// index, e.g. type ASTRONAUTS with index 2 gives "iconSpecialtyASTRONAUTS2".
	/// </summary>
	public void GetEmployeeAssignmentInAdvancedTrainingTexture( Action <UnityEngine.Object> result, Employee employee, PersonnelManager.EmployeeTypeT employeeType)
	{
		string assetNameToBeLoaded = "iconSpecialty" + employeeType.ToString() + employee.SpecialtyIndexInAdvancedTraining.ToString();

		StartCoroutine (RetrieveAssetBundle (AssignmentsAssetBundleName, result, assetNameToBeLoaded)); 
	}

	#endregion Assignments

	#region News Screen

	/// <summary>
	/// Builds a random sidebar name of the form "SideBar_&lt;agency&gt;_&lt;filler
	/// type&gt;&lt;two-digit index&gt;", e.g. agency NASA and index 7 give
	/// "SideBar_NASA_&lt;type&gt;07".
	/// </summary>
	public void GetFillerPanelTexture(UIScreenOrOverlay.FillerTextureT fillerTextureT, SpaceAgencyT spaceAgency, SPMRandom spmRandom, Action <UnityEngine.Object> result)
	{
		string spaceAgencyPrefix = string.Empty;
		// GSA never appears as a prefix; a draw from spmRandom picks NASA when the value is at
		// most 5 and Soviet otherwise.
		if(spaceAgency == SpaceAgencyT.GSA)
		{
			spaceAgencyPrefix = spmRandom.RandomNext(10) <= 5 ? "NASA" : "Soviet";
		}
		else
		{
			spaceAgencyPrefix = spaceAgency.ToString();
		}

		// The index is zero-padded to two digits, so 7 becomes "07" while values of 100 or more
		// would keep all their digits.
		int filerIndex = spmRandom.RandomNext(1, 20);
		string filerIndexSuffix = string.Format("{0:00}", filerIndex);

		string uiScreenAssetToBeLoaded = "SideBar_" + spaceAgencyPrefix + "_" + fillerTextureT.ToString() + filerIndexSuffix;
		StartCoroutine (RetrieveAssetBundle (FillerPanelsAssetBundleName, result, uiScreenAssetToBeLoaded));
	}

	/// <summary>
	/// The filler type and agency are not used; only a random index padded to three digits is, e.g.
	/// 3 gives "News003".
	/// </summary>
	public void GetFillerPanelNewsScreenTexture(UIScreenOrOverlay.FillerTextureT fillerTextureT, SpaceAgencyT spaceAgency, SPMRandom spmRandom, Action <UnityEngine.Object> result)
	{
		// No spaceAgency prefix in this case
		int filerIndex = spmRandom.RandomNext(1, 11);
		string filerIndexSuffix = string.Format("{0:000}", filerIndex);

		string uiScreenAssetToBeLoaded = "News" + filerIndexSuffix;
		StartCoroutine (RetrieveAssetBundle (FillerPanelsNewsScreenAssetBundleName, result, uiScreenAssetToBeLoaded));
	}
		
	#endregion News Screen

	#region Program Categories

	public void GetProgramCategoryTexture(string pgmCtgID, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (ProgramCategoriesAssetBundleName, result, "categoryMed_" + pgmCtgID));
	}
	
	public void GetProgramCategoryTextureSmall(string pgmCtgID, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (ProgramCategoriesAssetBundleName, result, "categorySml_" + pgmCtgID));
	}
	
	public void GetProgramCategoryThumbnailTexture(string pgmCtgID, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (ProgramCategoriesAssetBundleName, result, "categoryThumbnail_" + pgmCtgID));
	}
	
	#endregion Program Categories
	
	#region Programs
	
	public void GetProgramTexture(string pgmCtgID, string pgmID, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (ProgramsAssetBundleName, result, "ProgramMed_" + pgmCtgID + "-" + pgmID));
	}
	
	public void GetProgramThumbnailTexture(string pgmCtgID, string pgmID, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (ProgramsAssetBundleName, result, "Programsml_" + pgmCtgID + "-" + pgmID));
	}

	#endregion Programs
	
	#region Programs - Mission Configurations
	
	/// <summary>
	/// The configuration ID is padded to two digits, e.g. category "3", program "12" and ID 5 give
	/// "MissionMed_3-12-05".
	/// </summary>
	public void GetMissionConfigurationTexture(string pgmCtgID, string pgmID, int msnCnfgID, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (MissionConfigurationsAssetBundleName, result, "MissionMed_" + pgmCtgID + "-" + pgmID + "-" + string.Format("{0:00}", msnCnfgID)));
	}
	
	public void GetMissionConfigurationThumbnailTexture(string pgmCtgID, string pgmID, int msnCnfgID, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (MissionConfigurationsAssetBundleName, result, "Missionsml_" + pgmCtgID + "-" + pgmID + "-" + string.Format("{0:00}", msnCnfgID)));
	}
	
	#endregion Programs - Mission Configurations
	
	#region Programs - Mission Components

	public void GetMissionComponentTexture(string missionComponentID, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (MissionComponentsAssetBundleName, result, "componentMed_" + missionComponentID));
	}

	public void GetMissionComponentThumbnailTexture(string missionComponentID, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (MissionComponentsAssetBundleName, result, "componentSml_" + missionComponentID));
	}

	#endregion Programs - Mission Components

	#region Goals

	public void GetGoalTexture(string goalID, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (GoalsAssetBundleName, result, "badges_" + goalID));
	}

	#endregion Goals

	#region News Items

	/// <summary>
	/// Picks a random news image whose bundle file name contains the given key followed by "-",
	/// filtered by agency, and loads it from its own bundle under "News Items/".
	/// </summary>
	public void GetNewsItemTexture(string newsItemTypePlusOptionalSpaceAgencySuffix, SPMRandom spmRandom, SpaceAgencyT spaceAgency,  Action <UnityEngine.Object> result)
	{
		// We need to do this because not all News Items work with the current PackAsset.py python script
		if (allNewsItemsTexturesFiles == null)
		{
			// The listing is read straight from disk under Application.dataPath, not through the
			// bundle cache, and is kept for all later calls.
			allNewsItemsTexturesFiles  = System.IO.Directory.GetFiles (Application.dataPath + "/AssetBundles/News Items");
		}

		List<string> assetsNamesThatStartWithMatches = new List<string>();
		for (int i = 0; i < allNewsItemsTexturesFiles.Length; i++)
		{
			if (allNewsItemsTexturesFiles[i].Contains (".meta"))
			{
				// ignore .meta files
				continue;
			}

			// The match is a substring test on the full path, so the key may appear anywhere in
			// the path, not only at the start of the file name.
			if (allNewsItemsTexturesFiles[i].Contains (newsItemTypePlusOptionalSpaceAgencySuffix + "-"))
			{
				// The file name is cut after the last '/' and then after the last '\\', so paths
				// with either separator give the bare name.
				int splitterIndex = allNewsItemsTexturesFiles[i].LastIndexOf ('/');
				string assetName = allNewsItemsTexturesFiles[i].Substring (splitterIndex + 1);
				splitterIndex = assetName.LastIndexOf ('\\');
				assetName = assetName.Substring (splitterIndex + 1);
				// Each matched file must contain ".unity3d"; the extension and anything after it
				// are removed, leaving the name used both as bundle path and object name.
				assetName = assetName.Substring (0, assetName.LastIndexOf (".unity3d"));

				assetsNamesThatStartWithMatches.Add (assetName); 
			}
		}

		// NASA drops Soviet variants and Soviet drops NASA variants; any other agency keeps both.
		if (spaceAgency == SpaceAgencyT.NASA)
		{
			assetsNamesThatStartWithMatches.RemoveAll(o => o.Contains("-Soviet"));
		}
		else if (spaceAgency == SpaceAgencyT.Soviet)
		{
			assetsNamesThatStartWithMatches.RemoveAll(o => o.Contains("-NASA"));
		}

		if (assetsNamesThatStartWithMatches.Count > 0)
		{
			// look for one in the returned file names to determine the one to load 
			assetsNamesThatStartWithMatches.Shuffle (spmRandom);
			string assetName = assetsNamesThatStartWithMatches[0];
			GetTextureByName ("News Items/" + assetName, assetName, result);
		}
		else
		{
			// When nothing matches, only an error is logged and the callback is never called.
			Debug.LogError ("Cannot find any image for " + newsItemTypePlusOptionalSpaceAgencySuffix);
		}

	}

	#endregion News Items

	#region IconsAndButtons


	/// <summary>
	/// The index is padded to three digits, e.g. 4 gives "iconFCSpeciality004".
	/// </summary>
	public void GetIconAstronautSpeciality(int specialityIndex, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (IconsAndButtonsAssetBundleName, result, "iconFCSpeciality" + string.Format("{0:000}", specialityIndex)));
	}
	
	public void GetIconSETSpeciality(int specialityIndex, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (IconsAndButtonsAssetBundleName, result, "iconSETSpeciality" + string.Format("{0:000}", specialityIndex)));
	}
	
	public void GetIconMCSpeciality(int specialityIndex, Action <UnityEngine.Object> result)
	{
		StartCoroutine (RetrieveAssetBundle (IconsAndButtonsAssetBundleName, result, "iconMCSpeciality" + string.Format("{0:000}", specialityIndex)));
	}

	/// <summary>
	/// Employee types other than ASTRONAUTS, MISSIONCONTROL and SET start no load and never call
	/// the callback.
	/// </summary>
	public void GetIconSpeciality(PersonnelManager.EmployeeTypeT employeeType, int specialityIndex, Action <UnityEngine.Object> result)
	{
		if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
		{
			GetIconAstronautSpeciality(specialityIndex, result);
		}
		else if (employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL)
		{
			GetIconMCSpeciality(specialityIndex, result);
		}
		else if (employeeType == PersonnelManager.EmployeeTypeT.SET)
		{
			GetIconSETSpeciality(specialityIndex, result);
		}
	}

	void GetIconAstronautSpecialityThumbnail(int specialityIndex, Action <UnityEngine.Object> result)
	{
		GetButtonSpeciality(PersonnelManager.EmployeeTypeT.ASTRONAUTS, specialityIndex, result);
	}

	void GetIconMCSpecialityThumbnail(int specialityIndex, Action <UnityEngine.Object> result)
	{
		GetButtonSpeciality(PersonnelManager.EmployeeTypeT.MISSIONCONTROL, specialityIndex, result);
	}

	/// <summary>
	/// Only ASTRONAUTS and MISSIONCONTROL are handled here; any other type, including SET, starts
	/// no load.
	/// </summary>
	public void GetIconSpecialityThumbnail(PersonnelManager.EmployeeTypeT employeeType, int specialityIndex, Action <UnityEngine.Object> result)
	{
		if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
		{
			GetIconAstronautSpecialityThumbnail(specialityIndex, result);
		}
		else if (employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL)
		{
			GetIconMCSpecialityThumbnail(specialityIndex, result);
		}
	}

	public void GetNumberOfAssignedSETRDOverlay(int numberOfAssignedSET, Action<UnityEngine.Object> result)
	{
		StartCoroutine(RetrieveAssetBundle(IconsAndButtonsAssetBundleName, result, "AssignedSETRD" + numberOfAssignedSET.ToString() ));
	}
	
	/// <summary>
	/// Builds "buttonSpecialty" + type tag + three-digit index + "-" + competency name + "Normal",
	/// e.g. an astronaut with index 3 gives "buttonSpecialtyAstro003-&lt;competency&gt;Normal". For
	/// an unhandled type both parts stay empty, giving "buttonSpecialty003-Normal".
	/// </summary>
	public void GetButtonSpeciality(PersonnelManager.EmployeeTypeT employeeType, int specialityIndex, Action <UnityEngine.Object> result)
	{
		string employeeTypeName = string.Empty;
		string specialityName = string.Empty;

		if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS)
		{
			employeeTypeName = "Astro";
			specialityName = AstronautEmployee.GetSkillCompetencyEnumAsString( specialityIndex );
		}
		else if (employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL)
		{
			employeeTypeName = "MC";
			specialityName = MissionControlEmployee.GetSkillCompetencyEnumAsString( specialityIndex );
		}
		else if (employeeType == PersonnelManager.EmployeeTypeT.SET)
		{
			employeeTypeName = "SET";
			specialityName = SETEmployee.GetSkillCompetencyEnumAsString( specialityIndex );
		}

		string assetName = "buttonSpecialty" + employeeTypeName 
						 + string.Format("{0:000}", specialityIndex)
						 + "-" + specialityName + "Normal";

		StartCoroutine (RetrieveAssetBundle (IconsAndButtonsAssetBundleName, result, assetName));
	}

	public void GetEmployeeGroupIcon(PersonnelManager.EmployeeTypeT employeeType, Action <UnityEngine.Object> result)
	{
		string assetName = "employeeGroupIcon" + employeeType.ToString();
		
		StartCoroutine (RetrieveAssetBundle (IconsAndButtonsAssetBundleName, result, assetName));
	}

	public void GetEmployeeStatusIcon(Employee.ActiveOrInactiveStatusT status, Action <UnityEngine.Object> result)
	{
		string assetName = "employeeStatusIcon" + status.ToString();
		
		StartCoroutine (RetrieveAssetBundle (IconsAndButtonsAssetBundleName, result, assetName));
	}





	#endregion IconsAndButtons

	#region SpaceComplex
	/// <summary>
	/// The pavement flag picks "GroundPlane002" or "GroundPlane001", followed by the time of day
	/// suffix, from the agency's space complex bundle.
	/// </summary>
	public void GetSpaceComplexGroundPlanePath(string timeOfDaySuffix, bool getGroundPlaneWithPavement, SpaceAgencyT spaceAgency, Action <UnityEngine.Object> result)
	{
		StartCoroutine(RetrieveAssetBundle(SpaceComplexAssetBundleName + "-" + spaceAgency.ToString(),
										   result,
										   "GroundPlane00" + (getGroundPlaneWithPavement ? "2" : "1") + timeOfDaySuffix));
	}
	
	public void GetBuildingForConstructionModePopup(SpaceComplexDataManager.SpaceCenterBuildingsType spaceCenterBuildingType, int currentStateIndexNumber, SpaceAgencyT spaceAgency, Action <UnityEngine.Object> result)
	{
		// State 0 is treated as state 1, so a building type with state 0 loads "<type>1".
		if(currentStateIndexNumber == 0)
		{
			currentStateIndexNumber = 1;    
		}
		
		string buildingNameAndState = spaceCenterBuildingType.ToString() + currentStateIndexNumber.ToString();
		StartCoroutine(RetrieveAssetBundle(SpaceComplexAssetBundleName + "-" + spaceAgency.ToString(),
										   result,
										   buildingNameAndState));
	}	
	
	public void GetSpaceComplexBuilding(string buildingNameAndState, string timeOfDaySuffix, SpaceAgencyT spaceAgency, Action <UnityEngine.Object> result)
	{
		StartCoroutine(RetrieveAssetBundle(SpaceComplexAssetBundleName + "-" + spaceAgency.ToString(),
										   result,
										   buildingNameAndState + timeOfDaySuffix));
	}	
	
	public void GetLaunchPad(string rocketMsnCmpID, string timeOfDaySuffix, SpaceAgencyT spaceAgency, Action <UnityEngine.Object> result)
	{
		StartCoroutine(RetrieveAssetBundle(SpaceComplexAssetBundleName + "-" + spaceAgency.ToString(),
										   result,
										   "LP" + rocketMsnCmpID + timeOfDaySuffix));
	}
	#endregion SpaceComplex


	/// <summary>
	/// Picks one of three diagram files by numeric program category: up to 8 gives "1", 10 to 28
	/// gives "2", and 9 or anything above 28 gives "3". For example "12" gives "2" and the object
	/// "vaConfigLrgA_12-&lt;program&gt;-05" for configuration 5. A category that is not an integer
	/// throws in int.Parse.
	/// </summary>
	public void GetMissionConfigurationDiagramImagePath(string pgmCtgID, string pgmID, int msnCnfgID, Action<UnityEngine.Object> result)
	{
		int pgmCtgIDInt = int.Parse(pgmCtgID);

		string compressedFilesSubfolderSuffix = string.Empty;

		if(pgmCtgIDInt <= 8) // Manned Space Program
		{
			compressedFilesSubfolderSuffix = "1";
		}
		else if(pgmCtgIDInt >= 10 && pgmCtgIDInt <= 28) // Scientific and Communication Program
		{
			compressedFilesSubfolderSuffix = "2";
		}
		else // Carrier Rocket Program, Proto Type Rocket Program, Offensive Theatrics Program and Deep Space Exploration Program
		{
			compressedFilesSubfolderSuffix = "3";
		}

		StartCoroutine(RetrieveAssetBundle(MissionConfigurationDiagramsBundleName, result, "vaConfigLrgA_" + pgmCtgID + "-" + pgmID + "-" + string.Format("{0:00}", msnCnfgID), compressedFilesSubfolderSuffix));
	}

	#region Portraits 

	/// <summary>
	/// Employees with their own portrait get a photo looked up by name; all others get a generic
	/// silhouette chosen by sex and portrait ID.
	/// </summary>
	public void GetPortraitPhotoOrSilhouette (PersonnelManager.EmployeeTypeT employeeType, Employee employee, Action <UnityEngine.Object> result)
	{
		if(employee.HasOwnPortrait)
		{
			GetPortraitPhoto(employeeType, employee.Name, result);
		}
		else
		{
			GetPortraitSilhouette(employeeType, employee.Sex, employee.GenericPortraitID, result);
		}
	}

	public void GetPortraitPhotoOrSilhouette (PersonnelManager.EmployeeTypeT employeeType, PersonnelCandidate personnelCandidate, Action <UnityEngine.Object> result)
	{
		if(personnelCandidate.HasOwnPortrait)
		{
			GetPortraitPhoto(employeeType, personnelCandidate.Name, result);
		}
		else
		{
			GetPortraitSilhouette(employeeType, personnelCandidate.Sex, personnelCandidate.GenericPortraitID, result);
		}
	}
	
	void GetPortraitPhoto (PersonnelManager.EmployeeTypeT employeeType, string employeeName, Action <UnityEngine.Object> result)
	{		
		// Each photo is its own bundle under Portraits/Photos/<employee type>/<name>, and the
		// object inside it carries the same name.
		string filePath = "Portraits/Photos/" + employeeType.ToString() + "/" + employeeName;

		StartCoroutine(RetrieveAssetBundle(filePath, result, employeeName));
	}
		
	void GetPortraitSilhouette(PersonnelManager.EmployeeTypeT employeeType, Employee.SexT employeeSex, int genericPortraitID, Action <UnityEngine.Object> result)
	{
		string filePath = "Portraits/Silhouettes/";

		// Sex and a three-digit ID form both the bundle name and the object name, e.g. F and 7
		// give "Portraits/Silhouettes/F007" containing "F007".
		string fileName = employeeSex.ToString() + string.Format("{0:000}", genericPortraitID);
		StartCoroutine(RetrieveAssetBundle(filePath + fileName, result, fileName));
	}

	#endregion Portraits

	#region MissionAnimations

	/// <summary>
	/// The clip is loaded in the background and no completion flag is passed, so callers cannot
	/// tell from here when it is in the AudioController.
	/// </summary>
	public void LoadMissionAnimationThemeAndInsertIntoAudioController(string audioID, string objectName)
	{
		string assetFilePath = "Music/MissionAnimationsThemes/" + audioID;
		StartCoroutine(RetrieveAudioClipFromAssetBundleAndInsertInAudioController(assetFilePath, "MissionAnimationsThemes", audioID, objectName, null));
	}

	public void LoadMissionAnimationSndFXAndInsertIntoAudioController(string audioID, string objectName)
	{
		string assetFilePath = "SndFXs/" + audioID;
		StartCoroutine(RetrieveAudioClipFromAssetBundleAndInsertInAudioController(assetFilePath, "MissionAnimationsSndFXs", audioID, objectName, null));
	}

	#endregion MissionAnimations

	/// <summary>
	/// Wrapper for object loads: the inner routine then calls result with the loaded object and
	/// never touches the AudioController.
	/// </summary>
	IEnumerator RetrieveAssetBundle (string assetBundleName, 
									 Action <UnityEngine.Object> result,
	                                 string objectName,
	                                 string optionalAssetBundleNamePrefixForWidescreen="",
	                                 ThreadPriority decompressionThreadPriority=ThreadPriority.Normal)
	{
		yield return StartCoroutine(RetrieveAssetBundleInner (assetBundleName, 
		                                                      result, 
															  false, // DO NOT INSERT an audio clip into the audio controller, invoke the result callback instead
		                                                      "", // No audio category needed
		                                                      "", // No audioID needed
		                                                      objectName, 
		                                                      null, // No flag set to true once audio clip is retrieved
		                                                      optionalAssetBundleNamePrefixForWidescreen, 
		                                                      decompressionThreadPriority));
	}
	
	/// <summary>
	/// Public so callers can run it with StartCoroutine and wait for it; the optional BoolWrapper
	/// lets them poll instead, as it is set true only once the clip has been added.
	/// </summary>
	public IEnumerator RetrieveAudioClipFromAssetBundleAndInsertInAudioController(string assetBundleName, 
																				  string audioCategoryName,
																				  string audioID,
	                                                                              string objectName,
	                                                                              BoolWrapper setToTrueWhenAudioClipRetrieved,
	                                                                              ThreadPriority decompressionThreadPriority=ThreadPriority.Normal)
	{
		yield return StartCoroutine(RetrieveAssetBundleInner (assetBundleName, 
		                                                      null, // No result required
		                                                      true, // Insert an audio clip into the audio controller, the result callback is irrelevant
		                                                      audioCategoryName,
		                                                      audioID,
		                                                      objectName, 
		                                                      setToTrueWhenAudioClipRetrieved,
		                                                      "", // No optionalAssetBundleNamePrefixForWidescreen needed
		                                                      decompressionThreadPriority));
	}
	
	/// <summary>
	/// Resolves the final bundle name, opens the bundle from _loadedAssetBundles or from the cache
	/// or disk with up to five tries, then either passes the named object to result or adds it as
	/// an AudioClip to the AudioController category.
	/// </summary>
	IEnumerator RetrieveAssetBundleInner (string assetBundleName, 
		                                  Action <UnityEngine.Object> result,
		                                  bool insertAudioClipIntoAudioController,
		                                  string audioCategoryName,
										  string audioID,
		                                  string objectName,
		                                  BoolWrapper setToTrueWhenAudioClipRetrieved,
		                                  string optionalAssetBundleNamePrefixForWidescreen="",
		                                  ThreadPriority decompressionThreadPriority=ThreadPriority.Normal)
	{
		// The suffix is appended before any lookup, so the dictionary keys and file names are the
		// widescreen-specific names, e.g. "MainMenu-16.9".
		assetBundleName += GetAssetBundleSuffixBasedOnCurrentResolution(assetBundleName, optionalAssetBundleNamePrefixForWidescreen);

		AssetBundle assetBundle = null;

		bool assetBundleLoaded = false;
		int numTries = 0;
		// Each failed attempt counts as one try and waits a frame; after five tries the loop gives
		// up.
		while( !assetBundleLoaded && numTries < 5 )
		{
			if( _loadedAssetBundles.TryGetValue( assetBundleName, out assetBundle ) && assetBundle != null )
			{
				assetBundleLoaded = true;
			}
			else
			{
				// Unity's cache must be ready before LoadFromCacheOrDownload can be used, so this
				// waits frame by frame.
				while (!Caching.ready)
				{
					yield return null;
				}

				string missionBundleURL = "file://" + Application.dataPath + "/AssetBundles/" + assetBundleName + ".unity3d";
				Debug.Log("Loading asset bundle from: " + missionBundleURL);

				// The hashed version number is the cache version, so files cached under another
				// version are loaded again from disk.
				using (WWW assetBundleWWW = WWW.LoadFromCacheOrDownload (missionBundleURL, SPMConstants.HashedVersionNumber))
				{
					yield return assetBundleWWW;

					// Check asset bundle don't has already been loaded now with yield return back
					if( _loadedAssetBundles.TryGetValue( assetBundleName, out assetBundle ) && assetBundle != null )
					{		
						assetBundleLoaded = true;
					}
					else
					{
						if (assetBundleWWW.error != null)
						{
							// The throw ends this coroutine, so download errors are not retried by
							// the loop and neither callback nor flag is reached.
							throw new Exception("WWW download has an error: " + assetBundleWWW.error + ". Asset bundle name: " + assetBundleName);
						}

						assetBundleWWW.threadPriority = decompressionThreadPriority;

						// Get the asset bundle
						assetBundle = assetBundleWWW.assetBundle;
					
						if (assetBundle != null)
						{
							assetBundleLoaded = true;

							// An entry holding a null bundle can still be present; it is removed
							// first because Dictionary.Add throws on a duplicate key.
							if( _loadedAssetBundles.ContainsKey( assetBundleName ) )
							{
								_loadedAssetBundles.Remove( assetBundleName );
							}
							_loadedAssetBundles.Add( assetBundleName, assetBundle );	
								
							Debug.Log("Adding asset bundle entry: " + assetBundleName);
						}
						else
						{
							Debug.LogError("Asset bundle " + assetBundleName + " not found!");
						}
					}
				}
			}

			if( !assetBundleLoaded )
			{
				numTries++;
				yield return null;
			}
		}

		// When result is set it wins over the audio path, so only one of the two branches runs per
		// call.
		if (assetBundleLoaded && assetBundle != null)
		{
			// Check if we need to invoke the result action or add the audio clip to the AudioController
			if(result != null)
			{
				// If the object is missing only an error is logged, and the caller's callback is
				// never called.
				UnityEngine.Object objectLoaded = assetBundle.Load( objectName );
				if (objectLoaded == null)
				{
					Debug.LogError("Cannot find object " + objectName + " inside asset bundle " + assetBundleName);
				}
				else
				{
					// This will pass on the loaded object to the result callback invocator
					result( objectLoaded );
				}
			}
			else if(insertAudioClipIntoAudioController)
			{
				// The "as" cast yields null both for a missing object and for an object that is
				// not an AudioClip; both are logged the same way.
				AudioClip audioClipLoaded = assetBundle.Load( objectName ) as AudioClip;
				if (audioClipLoaded != null)
				{
					AudioController.AddToCategory( AudioController.GetCategory(audioCategoryName), audioClipLoaded, audioID);

					if(setToTrueWhenAudioClipRetrieved != null)
					{
						setToTrueWhenAudioClipRetrieved.Value = true;	
					}
				}
				else
				{
					Debug.LogError("Cannot find object " + objectName + " inside asset bundle " + assetBundleName);
				}
			}
		}
		else
		{
			Debug.LogError("After " + numTries + " tries, the object " + objectName + " from the asset bundle " + assetBundleName + " couldn't be loaded.");
		}	
	}

	/// <summary>
	/// Returns an empty suffix unless the screen is widescreen and the base name is in the
	/// widescreen set; for example RDResults with prefix "2" gives "2-16.9".
	/// </summary>
	string GetAssetBundleSuffixBasedOnCurrentResolution(string assetBundleName, string optionalAssetBundleNamePrefixForWidescreen)
	{
		string assetBundleSuffixForWidescreen = string.Empty;

		if(RunningWidescreenResolution() && _assetBundlesForWidescreen.Contains(assetBundleName))
		{
			assetBundleSuffixForWidescreen = optionalAssetBundleNamePrefixForWidescreen + "-16.9";
		}
		
		return assetBundleSuffixForWidescreen;
	}
	
	/// <summary>
	/// Reads the screen size on every call, so the answer follows the current resolution. A ratio
	/// within 0.01 of 1.77 counts: 1920x1080 gives 1.7778, off by 0.0078, so true; 1920x1200 gives
	/// 1.6, so false.
	/// </summary>
	public bool RunningWidescreenResolution()
	{
		float screenAspectRatio = (float)Screen.width / (float)Screen.height;
		return (Mathf.Abs(screenAspectRatio  - 1.77f) < .01f);
	}

	public enum AssetType
	{
		Texture,
		AudioClip
	}
}
