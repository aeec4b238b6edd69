/*
 * Reads XML animation scripts into a tree of mission steps, each holding named animations with
 * their layers and timed operations. Load first works out the script names from the season, the
 * launches and the configured rockets, then clears the previous mission steps. It switches the
 * thread to the invariant culture while LoadInner parses each script in turn. Each script appends
 * its mission steps after those already loaded, so the index-based getters follow script order and
 * then file order. While parsing, layer texture paths go into the caller's set, and music and
 * sound-effect asset IDs go into sets that outlive each Load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Xml;

/// <summary>
/// Call Load before any getter; each Load replaces the mission step list, but the music and
/// sound-effect ID sets keep growing.
/// </summary>
public class MissionAnimation {
	// ***** INNER CLASSES *****
	public class AnimationDataOperation {
		/// <summary>
		/// Stays null when the Operation element has no AssetID attribute.
		/// </summary>
		public string AssetID;
		/// <summary>
		/// Required: a missing StartTime attribute makes the indexer return null and the parse
		/// throws a NullReferenceException.
		/// </summary>
		public float StartTime;
		/// <summary>
		/// Set to 1 when the AnimationCurveNumber attribute is absent.
		/// </summary>
		public int AnimationCurveNumber;
	}
	/// <summary>
	/// Filled from the StartX, StartY, EndX, EndY and Duration attributes, all of which are
	/// required.
	/// </summary>
	public class AnimationDataOperationTranslation : AnimationDataOperation {
		public float StartX;
		public float StartY;
		public float EndX;
		public float EndY;
		public float Duration;
	}
	/// <summary>
	/// Filled from the required StartAngle, EndAngle and Duration attributes.
	/// </summary>
	public class AnimationDataOperationRotation : AnimationDataOperation {
		public float StartAngle;
		public float EndAngle;
		public float Duration;
	}
	/// <summary>
	/// Filled from the required StartFactorX/Y, EndFactorX/Y and Duration attributes.
	/// </summary>
	public class AnimationDataOperationScaling : AnimationDataOperation {
		public float StartFactorX;
		public float StartFactorY;
		public float EndFactorX;
		public float EndFactorY;
		public float Duration;
	}
	/// <summary>
	/// Start and end colours are built from the Ri, Gi, Bi, Ai and Rf, Gf, Bf, Af attributes, and
	/// all eight are required.
	/// </summary>
	public class AnimationDataOperationColor : AnimationDataOperation {
		public Color StartColor;
		public Color EndColor;
		public float Duration;
	}
	public class AnimationDataOperationChangeZIndex : AnimationDataOperation {
		/// <summary>
		/// Parsed as a float from the required NewZIndex attribute.
		/// </summary>
		public float NewZIndex;
	}

	/// <summary>
	/// All four values come from required attributes of the same names.
	/// </summary>
	public class AnimationDataOperationCameraShake : AnimationDataOperation {
		public float HorizontalExcursion;
		public float VerticalExcursion;
		public float Frequency;
		public float Duration;
	}

	/// <summary>
	/// Both fade times default to 0 when their attribute is absent.
	/// </summary>
	public class AnimationDataOperationSetMusicFadeTimes : AnimationDataOperation {
		public float FadeInTime;
		public float FadeOutTime;
	}
	
	/// <summary>
	/// Volume defaults to 1, Offset to 0 and Loop to false; loading one also records its AssetID in
	/// MusicIDsRequired.
	/// </summary>
	public class AnimationDataOperationPlayMusic : AnimationDataOperation {
		public float Volume;
		public float Offset;
		public bool Loop;
	}
	
	public class AnimationDataOperationStopMusic : AnimationDataOperation {
		/// <summary>
		/// Defaults to 0 when the attribute is absent.
		/// </summary>
		public float FadeOutTime;
	}
	
	/// <summary>
	/// Volume defaults to 1; loading one also records its AssetID in SndFXIDsRequired.
	/// </summary>
	public class AnimationDataOperationPlaySndFX : AnimationDataOperation {
		public float Volume;
	}
	
	public class AnimationDataOperationStopSndFX : AnimationDataOperation {
		/// <summary>
		/// Defaults to 0 when the attribute is absent.
		/// </summary>
		public float FadeOutTime;
	}

	/// <summary>
	/// Built from one Layer element inside an AnimationData's Layers element.
	/// </summary>
	public class Layer {

		/// <summary>
		/// Also used as the key in AnimationData.Layers, so two layers with the same ID in one
		/// AnimationData make Dictionary.Add throw an ArgumentException.
		/// </summary>
		public string ID;

		string _path;

		/// <summary>
		/// Holds the Path attribute, possibly with a "-" plus space agency suffix appended during
		/// loading.
		/// </summary>
		public string Path {
			get {
				return _path;
			}
			set {
				_path = value;		
			}
		}

		/// <summary>
		/// When the single InitialScalingFactor attribute is present, X and Y receive the same
		/// value.
		/// </summary>
		public float InitialScalingFactorX;
		public float InitialScalingFactorY;
		public Vector3 InitialPos;
		/// <summary>
		/// 0 when the InitialRotation attribute is absent.
		/// </summary>
		public float InitialRotation;

		/// <summary>
		/// false when the attribute is absent.
		/// </summary>
		public bool HasDifferentAssetsForEachSpaceAgency;
	}
	
	public class AnimationData {
		public string Name;
		public float TotalDuration;
		/// <summary>
		/// Keyed by layer ID.
		/// </summary>
		public Dictionary<string, Layer> Layers = new Dictionary<string, Layer>();
		/// <summary>
		/// Kept in document order; Operation elements with an unrecognised Type are left out.
		/// </summary>
		public List<AnimationDataOperation> Operations = new List<AnimationDataOperation>();
	}
	
	public class MissionStepAnimationData {
		public string Name;

		/// <summary>
		/// One entry per AnimationData element, in document order.
		/// </summary>
		public List<AnimationData> AnimationDataList = new List<AnimationData>();
	}



	// ***** PRIVATE ATTRIBUTES *****
    List<MissionStepAnimationData> _missionStepAnimationDataList = new List<MissionStepAnimationData>();

	/// <summary>
	/// Neither set is cleared by ResetInternalData, so IDs from every earlier Load remain.
	/// </summary>
	HashSet<string> _musicIDsRequired = new HashSet<string>();
	HashSet<string> _sndFXIDsRequired = new HashSet<string>();

	/// <summary>
	/// Tells callers whether Load appended the explosion script, which happens only for season 1.
	/// </summary>
	bool _hasExplosionClipAtTheEnd = false;



	// ***** GETTERS *****
	public bool HasExplosionClipAtTheEnd {
		get {
			return _hasExplosionClipAtTheEnd;
		}
	}

	public HashSet<string> MusicIDsRequired {
		get {
			// Returns the set itself rather than a copy, so callers see later additions and any
			// change they make reaches this object.
			return _musicIDsRequired;
		}
	}
	public HashSet<string> SndFXIDsRequired {
		get {
			return _sndFXIDsRequired;
		}
	}



	// ***** METHODS *****
    //---------------------------------------------------------------
    // Loads the scripts related to a mission step, by determining their names from the parameters and by building their paths.
    //---------------------------------------------------------------
    public void Load(string pgmCtgID, string pgmID, int msnCnfgID, int season, 
		List<LaunchInformation> launchesInformation, List<string> rocketsForMsnCnfg, HashSet<string> texturesUsed, SpaceAgencyT spaceAgency){

        // Runs before any parsing, so steps from a previous Load are dropped even if this load
        // later throws.
        ResetInternalData();

        List<string> scriptNames = new List<string>();

        // Season 1 builds launch, deployment and mission clip names for each launch; any other
        // season loads a single script.
        if (season == 1) {

			for(int i = 0; i < launchesInformation.Count; i++) {
				// Launches past the end of rocketsForMsnCnfg get no launch or deployment clip,
				// only their mission clip.
				if (rocketsForMsnCnfg.Count > i) {
					// Strong
					if (launchesInformation[i].HistoricalRocketUsedID.Equals(rocketsForMsnCnfg[i])) {
						// The historical rocket matches the configured one, so the launch's own
						// historical launch and deployment clips are used.
						scriptNames.Add(launchesInformation[i].HistoricalLaunchClip);
						scriptNames.Add(launchesInformation[i].HistoricalDeploymentClip);
						
					}
					else {
						// Weak
						scriptNames.Add(rocketsForMsnCnfg[i] + "-GenericLaunch");
						// Fallback to generic clips named after the configured rocket.
						string thisDeploymentClip = rocketsForMsnCnfg[i] + "-GenericDeployment";
						if (launchesInformation[i].NumStepsInDeployment > 1) {
							// For example, rocket "R" with NumStepsInDeployment 3 gives
							// "R-GenericDeployment-3Steps"; with 1 or fewer steps the name stays
							// "R-GenericDeployment".
							thisDeploymentClip += "-" + launchesInformation[i].NumStepsInDeployment.ToString() + "Steps";
						}
						
						scriptNames.Add(thisDeploymentClip);
					}
				}
				
				// {0:00} pads to at least two digits, so category "A", programme "B", msnCnfgID 3
				// and launch index 0 give "A-B-03-S01-Mission-L1".
				string thisMissionClip = pgmCtgID + "-" + pgmID + "-" + 
					string.Format("{0:00}", msnCnfgID) + "-S" + string.Format("{0:00}", season) + "-" + "Mission" + "-L" + (i+1).ToString();
				scriptNames.Add(thisMissionClip);
			}
		}
		else {
			// For example, "A", "B", 3 and season 2 give "A-B-03-S02".
			string missionClip = pgmCtgID + "-" + pgmID + "-" + 
				string.Format("{0:00}", msnCnfgID) + "-S" + string.Format("{0:00}", season);
			scriptNames.Add(missionClip);
		}
	

		// Check if Explosion must be shown at the end
		if (season == 1) {
			// Added after every other name, so the explosion script loads last and its steps come
			// last in the list.
			scriptNames.Add ("Explosion_1");
			// This flag is only ever set to true here. ResetInternalData sets it back to false
			// at the start of each load.
			_hasExplosionClipAtTheEnd = true;
		}


        // Load the scripts one by one
		CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
		// float.Parse, int.Parse and bool.Parse in LoadInner use the current culture, so the
		// invariant culture makes "1.5" parse the same on every device locale.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		// The finally block restores the caller's culture even when a script is missing or
		// malformed and the exception propagates.
		try {
			for(int i = 0; i < scriptNames.Count; i++) {
				Debug.Log("MissionAnimation: Loading script " + scriptNames[i]);
				LoadInner(scriptNames[i], texturesUsed, spaceAgency);
			}
		}
		finally {
			Thread.CurrentThread.CurrentCulture = previousCulture;
		}
	}

	/// <summary>
	/// Parses one script file and appends its mission steps to _missionStepAnimationDataList,
	/// adding texture paths to texturesUsed and audio IDs to the required sets.
	/// </summary>
	private void LoadInner(string scriptName, HashSet<string> texturesUsed, SpaceAgencyT spaceAgency) {

		// Build relative path of script
        string path = Application.dataPath + "/MissionAnimationsMixAndMatchScripts/" + scriptName + ".xml";
        
        XmlDocument doc = new XmlDocument();
        // Throws if the file is missing or is not well-formed XML; steps appended by earlier
        // scripts in the same Load stay in the list.
        doc.Load(path);

        // Each matching element becomes one MissionStepAnimationData, appended after the steps
        // from earlier scripts.
        XmlNodeList missionStepAnimationDataList = doc.SelectNodes("Mission/MissionStepAnimationData");

        foreach (XmlNode missionStepAnimationDataNode in missionStepAnimationDataList) {
            // ***** MissionStepAnimationData NODE *****
            MissionStepAnimationData missionStepAnimationData = new MissionStepAnimationData();
            // Name is required; a missing attribute throws a NullReferenceException.
            missionStepAnimationData.Name = missionStepAnimationDataNode.Attributes["Name"].InnerText;	// MissionStepAnimationData attributes

            // Retrieve AnimationDataList
            XmlNodeList animationDataList = missionStepAnimationDataNode.SelectNodes("AnimationData");
            foreach (XmlNode animationDataNode in animationDataList) {
                // ***** AnimationData Node
                AnimationData animationData = new AnimationData();
                animationData.Name = animationDataNode.Attributes["Name"].InnerText;            // Name
                // Parsed under the invariant culture that Load sets.
                animationData.TotalDuration 
					= float.Parse(animationDataNode.Attributes["TotalDuration"].InnerText);	// TotalDuration

				// Retrieve Layers collection
                XmlNode layersNode = animationDataNode.SelectSingleNode("Layers");
                // An AnimationData with no Layers child leaves layersNode null, and this call then
                // throws.
                XmlNodeList layerList = layersNode.SelectNodes("Layer");


                // For each Layer node (create a Layer and add it to the collection)
				foreach (XmlElement layerNode in layerList) {
                    Layer layer = new Layer();

                    layer.ID = layerNode.Attributes["ID"].InnerText;
                    layer.Path = layerNode.Attributes["Path"].InnerText;
					// Absent attribute means false; a present one must be "True" or "False" in any
					// letter case, or bool.Parse throws.
					if (layerNode.HasAttribute("HasDifferentAssetsForEachSpaceAgency")) {
						layer.HasDifferentAssetsForEachSpaceAgency = bool.Parse(layerNode.Attributes["HasDifferentAssetsForEachSpaceAgency"].InnerText);
					}
					else {
						layer.HasDifferentAssetsForEachSpaceAgency = false;
					}
					// The suffix is only applied inside this check, so a layer whose unsuffixed
					// path is already in texturesUsed keeps the unsuffixed path and adds nothing.
					if (!texturesUsed.Contains(layer.Path)) {
						if (layer.HasDifferentAssetsForEachSpaceAgency) {
							// For example, Path "Tower" with agency X becomes "Tower-X", and that
							// suffixed path is what goes into texturesUsed.
							layer.Path = layer.Path + "-" + spaceAgency.ToString();
						}
						texturesUsed.Add(layer.Path);

					}
                    
					// The single factor takes precedence; only when it is absent are
					// InitialScalingFactorX and InitialScalingFactorY both required.
					XmlAttribute initialScalingFactorAttribute = layerNode.Attributes["InitialScalingFactor"];
					if (initialScalingFactorAttribute != null) {
						layer.InitialScalingFactorY = layer.InitialScalingFactorX 
							= float.Parse(initialScalingFactorAttribute.InnerText);
					}
					else {
                    	layer.InitialScalingFactorX = float.Parse(layerNode.Attributes["InitialScalingFactorX"].InnerText);
                    	layer.InitialScalingFactorY = float.Parse(layerNode.Attributes["InitialScalingFactorY"].InnerText);
					}
					XmlAttribute initialRotationAttribute = layerNode.Attributes["InitialRotation"];
                    layer.InitialRotation = (initialRotationAttribute == null ? 0 : float.Parse(initialRotationAttribute.InnerText));


                    // All three coordinates are required.
                    float x = float.Parse(layerNode.Attributes["InitialX"].InnerText);
                    float y = float.Parse(layerNode.Attributes["InitialY"].InnerText);
                    float z = float.Parse(layerNode.Attributes["InitialZ"].InnerText);

                    layer.InitialPos = new Vector3(x, y, z);


                    // Keyed by the raw ID attribute, the same value as layer.ID; a duplicate ID
                    // throws here.
                    animationData.Layers.Add(layerNode.Attributes["ID"].InnerText, layer);
                }

                // Retrieve Operations collection
                XmlNodeList operationList = animationDataNode.SelectNodes("Operation");
                foreach (XmlNode operationNode in operationList) {
                    AnimationDataOperation animationDataOperation = null;

                    // Matching is exact and case-sensitive, so "translation" falls through to the
                    // skip branch.
                    string type = operationNode.Attributes["Type"].InnerText;
                    if (type.Equals("Translation")) {
						LoadAnimationDataOperationTranslation(out animationDataOperation, operationNode);
                    }
                    else if (type.Equals("Rotation")) {
						LoadAnimationDataOperationRotation(out animationDataOperation, operationNode);
                    }
                    else if (type.Equals("Scaling")) {
						LoadAnimationDataOperationScaling(out animationDataOperation, operationNode);
                    }
                    else if (type.Equals("Color")) {
						LoadAnimationDataOperationColor(out animationDataOperation, operationNode);
                    }
                    else if (type.Equals("ChangeZIndex")) {
						LoadAnimationDataOperationChangeZIndex(out animationDataOperation, operationNode);
                    }
                    else if (type.Equals("CameraShake")) {
						LoadAnimationDataOperationCameraShake(out animationDataOperation, operationNode);
                    }
					else if (type.Equals("SetMusicFadeTimes")) {
						LoadAnimationDataOperationSetMusicFadeTimes(out animationDataOperation, operationNode);
					}
					else if (type.Equals("PlayMusic")) {
						LoadAnimationDataOperationPlayMusic(out animationDataOperation, operationNode);
					}
					else if (type.Equals("StopMusic")) {
						LoadAnimationDataOperationStopMusic(out animationDataOperation, operationNode);
					}
					else if (type.Equals("PlaySndFX")) {
						LoadAnimationDataOperationPlaySndFX(out animationDataOperation, operationNode);
					}
					else if (type.Equals("StopSndFX")) {
						LoadAnimationDataOperationStopSndFX(out animationDataOperation, operationNode);
					}
					else {
						// Skips the Add below, so unknown types never put a null entry into
						// Operations.
						continue;
					}

                    animationData.Operations.Add(animationDataOperation);
                }

                // Added only after all its layers and operations are parsed, so an exception
                // midway leaves this AnimationData out.
                missionStepAnimationData.AnimationDataList.Add(animationData);
            }

            // Appended only after all its AnimationData are parsed.
            this._missionStepAnimationDataList.Add(missionStepAnimationData);
        }
    }

    //---------------------------------------------------------------
    // Reinitialize space animation
    //---------------------------------------------------------------
    private void ResetInternalData() {
        // The mission step list is replaced and the explosion flag is cleared. The required music
        // and sound effect sets are left as they are.
        this._missionStepAnimationDataList = new List<MissionStepAnimationData>();
        this._hasExplosionClipAtTheEnd = false;
    }

    //---------------------------------------------------------------
    // Retrieves a MissionStepAnimationData object based on its index in list
    //---------------------------------------------------------------
    public MissionStepAnimationData GetMissionStepAnimationData(int missionStepIndex) {
		// Indices follow load order: scripts in Load's order, then MissionStepAnimationData
		// elements in file order; an index outside the list throws ArgumentOutOfRangeException.
		return this._missionStepAnimationDataList[missionStepIndex];
    }

    //---------------------------------------------------------------
    // Retrieves the number of MissionStepAnimationData objects
    //---------------------------------------------------------------
    public int GetMissionStepAnimationDataCount() {
        return this._missionStepAnimationDataList.Count;
    }

    //---------------------------------------------------------------
    // Retrieves an AnimationData object based on its index in list and the corresponding MissionStepAnimationData object
    //---------------------------------------------------------------
    public AnimationData GetAnimationData(int missionStepIndex, int animationDataIndex) {
        // Looks up the step first, so a bad missionStepIndex throws before animationDataIndex is
        // checked.
        return this.GetMissionStepAnimationData(missionStepIndex).AnimationDataList[animationDataIndex];
    }

    //---------------------------------------------------------------
    // Retrieves the number of AnimationData objects based on the corresponding MissionStepAnimationData object index in list
    //---------------------------------------------------------------
    public int GetAnimationDataCount(int missionStepIndex) {
        return this.GetMissionStepAnimationData(missionStepIndex).AnimationDataList.Count;
    }

	//---------------------------------------------------------------
	// Loads the generic data associated to all types of AnimationDataOperation
	//---------------------------------------------------------------
	private void LoadAnimationDataOperation(AnimationDataOperation animationDataOperation, XmlNode operationNode) {
		// AssetID is optional; when absent it stays null, and that null is what PlayMusic and
		// PlaySndFX record in the required sets.
		if (operationNode.Attributes["AssetID"] != null) {
			animationDataOperation.AssetID = operationNode.Attributes["AssetID"].InnerText;
		}

		// Required for every operation type.
		animationDataOperation.StartTime = float.Parse(operationNode.Attributes["StartTime"].InnerText);

		// int.Parse runs under the invariant culture set in Load; for an attribute, Value and
		// InnerText return the same text.
		animationDataOperation.AnimationCurveNumber 
			= operationNode.Attributes["AnimationCurveNumber"] == null? 1 : int.Parse(operationNode.Attributes["AnimationCurveNumber"].Value);
	}
	
	//---------------------------------------------------------------
	// Load the AnimationDataOperationTranslation data from the XML file
	//---------------------------------------------------------------
	private void LoadAnimationDataOperationTranslation(out AnimationDataOperation animationDataOperation, XmlNode operationNode) {
		// The out parameter is assigned before the shared loader runs, so the common fields are
		// filled on the same object the caller receives.
		animationDataOperation = new AnimationDataOperationTranslation();
		LoadAnimationDataOperation(animationDataOperation, operationNode);

		// The cast cannot fail because the object was created as this type just above; the same
		// holds in every loader below.
		AnimationDataOperationTranslation thisOperation = (animationDataOperation as AnimationDataOperationTranslation);
		
		thisOperation.StartX = float.Parse(operationNode.Attributes["StartX"].InnerText);
		thisOperation.StartY = float.Parse(operationNode.Attributes["StartY"].InnerText);
		thisOperation.EndX = float.Parse(operationNode.Attributes["EndX"].InnerText);
		thisOperation.EndY = float.Parse(operationNode.Attributes["EndY"].InnerText);
		thisOperation.Duration = float.Parse(operationNode.Attributes["Duration"].InnerText);

	}
	
	//---------------------------------------------------------------
	// Load the AnimationDataOperationRotation data from the XML file
	//---------------------------------------------------------------
	private void LoadAnimationDataOperationRotation(out AnimationDataOperation animationDataOperation, XmlNode operationNode) {
		animationDataOperation = new AnimationDataOperationRotation();
		LoadAnimationDataOperation(animationDataOperation, operationNode);
		
		AnimationDataOperationRotation thisOperation = (animationDataOperation as AnimationDataOperationRotation);
		
		thisOperation.StartAngle = float.Parse(operationNode.Attributes["StartAngle"].InnerText);
		thisOperation.EndAngle = float.Parse(operationNode.Attributes["EndAngle"].InnerText);
		thisOperation.Duration = float.Parse(operationNode.Attributes["Duration"].InnerText);
	}
	
	//---------------------------------------------------------------
	// Load the AnimationDataOperationScaling data from the XML file
	//---------------------------------------------------------------
	private void LoadAnimationDataOperationScaling(out AnimationDataOperation animationDataOperation, XmlNode operationNode) {
		animationDataOperation = new AnimationDataOperationScaling();
		LoadAnimationDataOperation(animationDataOperation, operationNode);
		
		AnimationDataOperationScaling thisOperation = (animationDataOperation as AnimationDataOperationScaling);
		
		thisOperation.StartFactorX = float.Parse(operationNode.Attributes["StartFactorX"].InnerText);
		thisOperation.StartFactorY = float.Parse(operationNode.Attributes["StartFactorY"].InnerText);
		thisOperation.EndFactorX = float.Parse(operationNode.Attributes["EndFactorX"].InnerText);
		thisOperation.EndFactorY = float.Parse(operationNode.Attributes["EndFactorY"].InnerText);
		thisOperation.Duration = float.Parse(operationNode.Attributes["Duration"].InnerText);
	}
	
	//---------------------------------------------------------------
	// Load the AnimationDataOperationColor data from the XML file
	//---------------------------------------------------------------
	private void LoadAnimationDataOperationColor(out AnimationDataOperation animationDataOperation, XmlNode operationNode) {
		animationDataOperation = new AnimationDataOperationColor();
		LoadAnimationDataOperation(animationDataOperation, operationNode);
		
		AnimationDataOperationColor thisOperation = (animationDataOperation as AnimationDataOperationColor);
		
		float colorRi = float.Parse(operationNode.Attributes["Ri"].InnerText);
		float colorGi = float.Parse(operationNode.Attributes["Gi"].InnerText);
		float colorBi = float.Parse(operationNode.Attributes["Bi"].InnerText);
		float colorAi = float.Parse(operationNode.Attributes["Ai"].InnerText);
		float colorRf = float.Parse(operationNode.Attributes["Rf"].InnerText);
		float colorGf = float.Parse(operationNode.Attributes["Gf"].InnerText);
		float colorBf = float.Parse(operationNode.Attributes["Bf"].InnerText);
		float colorAf = float.Parse(operationNode.Attributes["Af"].InnerText);
		
		// Components are passed to Color unchanged, so their scale is whatever the script uses.
		thisOperation.StartColor = new Color(colorRi, colorGi, colorBi, colorAi);
		thisOperation.EndColor = new Color(colorRf, colorGf, colorBf, colorAf);
		thisOperation.Duration = float.Parse(operationNode.Attributes["Duration"].InnerText);
	}
	
	//---------------------------------------------------------------
	// Load the AnimationDataOperationChangeZIndex data from the XML file
	//---------------------------------------------------------------
	private void LoadAnimationDataOperationChangeZIndex(out AnimationDataOperation animationDataOperation, XmlNode operationNode) {
		animationDataOperation = new AnimationDataOperationChangeZIndex();
		LoadAnimationDataOperation(animationDataOperation, operationNode);
		
		AnimationDataOperationChangeZIndex thisOperation = (animationDataOperation as AnimationDataOperationChangeZIndex);
		
		// The only field this type adds; there is no Duration.
		thisOperation.NewZIndex = float.Parse(operationNode.Attributes["NewZIndex"].InnerText);
	}
    
    //---------------------------------------------------------------
    // Load the AnimationDataOperationCameraShake data from the XML file
    //---------------------------------------------------------------
    private void LoadAnimationDataOperationCameraShake(out AnimationDataOperation animationDataOperation, XmlNode operationNode) {
        animationDataOperation = new AnimationDataOperationCameraShake();
        LoadAnimationDataOperation(animationDataOperation, operationNode);
        
        AnimationDataOperationCameraShake thisOperation = (animationDataOperation as AnimationDataOperationCameraShake);
        
        // All four values are required; a missing one throws.
        thisOperation.HorizontalExcursion = float.Parse(operationNode.Attributes["HorizontalExcursion"].InnerText);
        thisOperation.VerticalExcursion = float.Parse(operationNode.Attributes["VerticalExcursion"].InnerText);
        thisOperation.Frequency = float.Parse(operationNode.Attributes["Frequency"].InnerText);
        thisOperation.Duration = float.Parse(operationNode.Attributes["Duration"].InnerText);
    }


	void LoadAnimationDataOperationSetMusicFadeTimes(out AnimationDataOperation animationDataOperation, XmlNode operationNode) {
		animationDataOperation = new AnimationDataOperationSetMusicFadeTimes();
		LoadAnimationDataOperation(animationDataOperation, operationNode);

		AnimationDataOperationSetMusicFadeTimes thisOperation = (animationDataOperation as AnimationDataOperationSetMusicFadeTimes);

		XmlAttribute fadeInTimeAttribute = operationNode.Attributes["FadeInTime"];
		// A missing attribute gives 0 rather than an exception, unlike the required fields of the
		// motion operations.
		thisOperation.FadeInTime = (fadeInTimeAttribute == null? 0 : float.Parse(fadeInTimeAttribute.Value));

		XmlAttribute fadeOutTimeAttribute = operationNode.Attributes["FadeOutTime"];
		thisOperation.FadeOutTime = (fadeOutTimeAttribute == null? 0 : float.Parse(fadeOutTimeAttribute.Value));
	}

	void LoadAnimationDataOperationPlayMusic(out AnimationDataOperation animationDataOperation, XmlNode operationNode) {
		animationDataOperation = new AnimationDataOperationPlayMusic();
		LoadAnimationDataOperation(animationDataOperation, operationNode);
		
		AnimationDataOperationPlayMusic thisOperation = (animationDataOperation as AnimationDataOperationPlayMusic);

		XmlAttribute volumeAttribute = operationNode.Attributes["Volume"];
		// For example, a PlayMusic element with only AssetID and StartTime gets Volume 1, Offset 0
		// and Loop false.
		thisOperation.Volume = (volumeAttribute == null? 1 : float.Parse(volumeAttribute.Value));

		XmlAttribute offsetAttribute = operationNode.Attributes["Offset"];
		thisOperation.Offset = (offsetAttribute == null? 0 : float.Parse(offsetAttribute.Value));
		
		XmlAttribute loopAttribute = operationNode.Attributes["Loop"];
		thisOperation.Loop = (loopAttribute == null? false : bool.Parse(loopAttribute.Value));

		// Records the music so callers can learn every track the loaded scripts need; a HashSet
		// keeps each ID once, including a null ID.
		if (!_musicIDsRequired.Contains(animationDataOperation.AssetID)) {
			_musicIDsRequired.Add(animationDataOperation.AssetID);
		}
	}

	void LoadAnimationDataOperationStopMusic(out AnimationDataOperation animationDataOperation, XmlNode operationNode) {
		animationDataOperation = new AnimationDataOperationStopMusic();
		LoadAnimationDataOperation(animationDataOperation, operationNode);
		
		AnimationDataOperationStopMusic thisOperation = (animationDataOperation as AnimationDataOperationStopMusic);
		
		XmlAttribute fadeOutTimeAttribute = operationNode.Attributes["FadeOutTime"];
		// Same default of 0 as the other fade attributes.
		if (fadeOutTimeAttribute == null) {
			thisOperation.FadeOutTime = 0;
		}
		else {
			thisOperation.FadeOutTime = float.Parse(fadeOutTimeAttribute.Value);
		}
	}

	void LoadAnimationDataOperationPlaySndFX(out AnimationDataOperation animationDataOperation, XmlNode operationNode) {
		animationDataOperation = new AnimationDataOperationPlaySndFX();
		LoadAnimationDataOperation(animationDataOperation, operationNode);
		
		AnimationDataOperationPlaySndFX thisOperation = (animationDataOperation as AnimationDataOperationPlaySndFX);
		
		XmlAttribute volumeAttribute = operationNode.Attributes["Volume"];
		thisOperation.Volume = (volumeAttribute == null? 1 : float.Parse(volumeAttribute.Value));
		
		// Works like the music case, but fills the sound-effect set; the set is never cleared by
		// ResetInternalData.
		if (!_sndFXIDsRequired.Contains(animationDataOperation.AssetID)) {
			_sndFXIDsRequired.Add(animationDataOperation.AssetID);
		}
	}

	void LoadAnimationDataOperationStopSndFX(out AnimationDataOperation animationDataOperation, XmlNode operationNode) {
		animationDataOperation = new AnimationDataOperationStopSndFX();
		LoadAnimationDataOperation(animationDataOperation, operationNode);
		
		AnimationDataOperationStopSndFX thisOperation = (animationDataOperation as AnimationDataOperationStopSndFX);
		
		XmlAttribute fadeOutTimeAttribute = operationNode.Attributes["FadeOutTime"];
		// A missing attribute gives 0.
		thisOperation.FadeOutTime = (fadeOutTimeAttribute == null? 0 : float.Parse(fadeOutTimeAttribute.Value));
	}

}
