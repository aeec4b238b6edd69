/*
 * Plays a loaded mission animation, step by step, on a fixed pool of layer objects.
 * LoadAndDisplayMission loads the animation data, its audio and its asset bundles, queues the
 * texture paths of the chosen step, and starts a coroutine that turns those paths into textures in
 * the same order. Update then drives PlayMission every frame once the mission is loaded, started
 * and not paused. PlayMission puts one animation data node at a time onto the layers, starts each
 * of its operations as a tween or audio call when the node timer reaches that operation's start
 * time, and clears the layers when the node's duration is over. At the end of a step it asks
 * MissionSimBaseScreen to move on, then waits until that screen names the next step, whose
 * textures are queued and fetched before play resumes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MsnSimPlayer : MonoBehaviour
{
	// Base Z index for all layers.	
	private const float BaseZForLayers = 10.0f;
	
	// References for other scripts.
	public MissionSimBaseScreen MissionSimBaseScreenScriptRef;
	public AnimationCurvesProvider AnimationCurvesProviderScriptRef;
	
	// Base node that all other layer nodes are children of.
	public GameObject LayersBaseNode;
	
	// All the layers.
	public GameObject [] Layers;

	// Private data for keeping track of which mission step animation data list to play.
	private int _missionStepDataAnimationIndexToPlay;
	
	// Private data for keeping track of which animation data node to play from animation data list.
	private int _dataAnimationIndexToPlay;
	
	// Private data to indicate whether the mission is crewed or not.
	private bool _isCrewedMission;
	
	// Reference to the audio controller script.
	private AudioController _audioControllerScriptRef;
	
	// Flag to make sure only one MonoBehavior update call can process mission control data.
	private bool _updating;
	
	// Mission control flag to indicate whether the mission has started.
	private bool _missionStarted;
	
	// Mission control flag to indicate whether the mission is paused.
	private bool _missionPaused;

	public bool MissionStarted
	{
		get {return _missionStarted;}
	}	
	
	/// <summary>
	/// Does nothing until LoadAndDisplayMission has set _missionLoaded, so a start request made
	/// during loading is dropped rather than remembered.
	/// </summary>
	public void StartMission()
	{
		if (_missionLoaded)
		{
			_missionStarted = true;
			MissionSimBaseScreenScriptRef.StartMission();
		}
	}
	
	public bool MissionPaused
	{
		get {return _missionPaused;}
	}
	
	/// <summary>
	/// Setting Time.timeScale to 0 freezes Time.deltaTime, and with it the node timer and any
	/// WaitForSeconds such as the end of a camera shake. Pausing the audio is left to the caller,
	/// as PauseButton and PlayButton do.
	/// </summary>
	public void PauseUnpauseMission(bool value)
	{
		Time.timeScale = (value == true) ? 0.0f : 1.0f;
		_missionPaused = value;
		MissionSimBaseScreenScriptRef.PauseMission(value);
	}
	
	/// <summary>
	/// Caches the audio controller from the object named CommonObjectsHub. The music fade time
	/// operation writes through this reference, so that object must exist in the scene before play.
	/// </summary>
	private void Start()
	{
		CommonObjectsHub commonObjectsHubScript = GameObject.Find("CommonObjectsHub").GetComponent("CommonObjectsHub") as CommonObjectsHub;
		_audioControllerScriptRef = commonObjectsHubScript.AudioControllerScriptRef;
	}
	
	// MonoBehavior call.
	private void Update()
	{
		if (_updating == false)
		{
			_updating = true;
			// PlayMission runs only when all three conditions hold; while paused it is simply
			// skipped, so no playback state advances.
			if (_missionLoaded && _missionStarted && (_missionPaused == false))
			{
				PlayMission();
			}
			_updating = false;
		}
	}
	
	
	public MissionAnimation MissionAnimation
	{
		get {return _missionAnimation;}
	}
	
	public bool MissionLoaded
	{
		get {return _missionLoaded;}
	}
	
	/// <summary>
	/// Coroutine that prepares a mission for play, and the order of its steps matters. Load fills
	/// imagesUsed and the music and sound effect ID lists, which the audio loading and the bundle
	/// lookup then read. PrepareToPlayMission resets playback state and unloads the previous
	/// bundles before new ones are added. The texture paths are queued before the bundle coroutine
	/// starts, so it has work at once. _missionLoaded is set only after that coroutine has been
	/// started.
	/// </summary>
	public IEnumerator LoadAndDisplayMission
		(
		string pgmCtgID, string pgmID, int msnCnfgID, int season,
		int missionStepDataAnimationIndexToPlay,
		List<LaunchInformation> launchesInformation,
		List<string> rocketsForMsnCnfg,
		MsnAnimsBundlesLocalizer msnAnimsBundlesLocalizer,
		AssetsProvider assetsProvider,
		SpaceAgencyT spaceAgency 
		)
	{
		HashSet<string> imagesUsed = new HashSet<string>();
		_missionAnimation.Load(pgmCtgID, pgmID, msnCnfgID, season, launchesInformation, rocketsForMsnCnfg, imagesUsed, spaceAgency);

		PrepareToPlayMission();

		yield return (StartCoroutine(LoadAllRequiredMusicAndSndFXIntoAudioController(assetsProvider)));

		Dictionary<string, int> imagesToAssetBundlesMappingTable = new Dictionary<string, int>();

		// Passes the field mapping table; GetTexturesFromBundle later reads it to turn each
		// texture path into an index into _assetBundles.
		List<string> assetBundlesNamesRequired = msnAnimsBundlesLocalizer.GetAllAssetBundlesNamesRequiredForImages(imagesUsed, _imagesToAssetBundlesMappingTable);

		// This also raises the fetch flag, but nothing consumes the queue until
		// GetTexturesFromBundle is started below, after the bundles are in _assetBundles.
		WriteAllTexturePathsIntoQueue(missionStepDataAnimationIndexToPlay);
		
		foreach (string assetBundleRequired in assetBundlesNamesRequired)
		{
			string missionBundleURL = "file://" + Application.dataPath + "/AssetBundlesMixNMatch/" + assetBundleRequired + ".unity3d";
			Debug.Log("Loading mission bundle from: " + missionBundleURL);
			// The bundle is versioned by SPMConstants.HashedVersionNumber, so a cached copy is
			// reused until that value changes.
			WWW missionWWW = WWW.LoadFromCacheOrDownload(missionBundleURL, SPMConstants.HashedVersionNumber);
			yield return (missionWWW);
			AssetBundle assetBundle = missionWWW.assetBundle;
			// A bundle that fails to load is logged and skipped, and loading continues with the
			// remaining bundles.
			if (assetBundle == null)
			{
				Debug.LogError("Mission bundle not found!");
				continue;
			}
			_assetBundles.Add(assetBundle);
		}
		
		// Start fetching textures from mission bundle.
		StartCoroutine("GetTexturesFromBundle");

		// Mission control flag to indicate whether we're done loading the mission.
		_missionLoaded = true;

		MissionSimBaseScreenScriptRef.MissionLoaded();

		yield return null;
	}
	
	/// <summary>
	/// Registers each required music track and sound effect with the audio controller, using its ID
	/// as both arguments. It yields only once, at the end, so all loading calls run within a single
	/// frame.
	/// </summary>
	IEnumerator LoadAllRequiredMusicAndSndFXIntoAudioController(AssetsProvider assetsProvider)
	{
		foreach (string musicIDRequired in _missionAnimation.MusicIDsRequired)
		{
			assetsProvider.LoadMissionAnimationThemeAndInsertIntoAudioController(musicIDRequired, musicIDRequired);
		}
		
		foreach (string sndFXIDRequired in _missionAnimation.SndFXIDsRequired)
		{
			assetsProvider.LoadMissionAnimationSndFXAndInsertIntoAudioController(sndFXIDRequired, sndFXIDRequired);
		}

		yield return null;
	}

	/// <summary>
	/// Removes entries by the ID lists of the currently loaded animation, so it must run before
	/// another Load replaces those lists.
	/// </summary>
	public void RemoveAllLoadedMusicAndSndFXFromAudioController()
	{
		foreach (string musicIDRequired in _missionAnimation.MusicIDsRequired)
		{
			AudioController.RemoveAudioItem(musicIDRequired);
		}

		foreach (string sndFXIDRequired in _missionAnimation.SndFXIDsRequired)
		{
			AudioController.RemoveAudioItem(sndFXIDRequired);
		}
	}

	/// <summary>
	/// Selects a mission step, queues the texture path of every layer of every node in it (node by
	/// node), and then raises the fetch flag for the coroutine. This order must match
	/// FetchNextAnimationData, which takes textures off the front of _texturesQueue node by node
	/// and layer by layer. An index at or past the step count changes nothing: the current step,
	/// the queue and the flag keep their values.
	/// </summary>
	private void WriteAllTexturePathsIntoQueue(int missionStepIndex)
	{
		if (missionStepIndex < _missionAnimation.GetMissionStepAnimationDataCount())
		{
			Debug.Log("Writing all texture paths into queue.");
			_missionStepDataAnimationIndexToPlay = missionStepIndex;
			_missionStepAnimationData = _missionAnimation.GetMissionStepAnimationData(missionStepIndex);
			for (int animationDataIndex = 0; animationDataIndex < _missionStepAnimationData.AnimationDataList.Count; animationDataIndex++)
			{
				MissionAnimation.AnimationData animationDataToPlay = _missionStepAnimationData.AnimationDataList[animationDataIndex];
				foreach (KeyValuePair<string, MissionAnimation.Layer> entry in animationDataToPlay.Layers)
				{
					_texturePathsQueue.Enqueue(entry.Value.Path);
				}
			}
			_coroutineCanAndIsFetchingTextures = true;
		}
	}

	/// <summary>
	/// Sums the durations of all nodes in the current step; for example, nodes of 2.5 and 4 seconds
	/// give 6.5. Before any step has been selected it returns float.MaxValue instead of 0.
	/// </summary>
	public float CurrMissionStepTotalDuration
	{
		get
		{
			float durationToReturn = 0.0f;
			
			if (_missionStepAnimationData != null)
			{	
				foreach (MissionAnimation.AnimationData animationData in _missionStepAnimationData.AnimationDataList)
				{
					durationToReturn += animationData.TotalDuration;
				}
			}
			else
			{
				durationToReturn = float.MaxValue;
			}
			
			return durationToReturn;
		}
	}
	
	// Clear internal data.
	private void PrepareToPlayMission()
	{
		// Play starts with a fetch pending and with the node timer and operation index at zero, so
		// the first node is fetched once the coroutine has delivered its textures.
		_fetchNextAnimationData = true;
		_currAnimationDataTimeCounter = 0.0f;
		_operationToProcessIndex = 0;
		_allOperationsFromCurrAnimationDataHaveStarted = false;
		// Unloads any bundles left from a previous mission before LoadAndDisplayMission adds the
		// new ones.
		ClearMissionBundle();
	}
	
	/// <summary>
	/// Runs once per frame during play. It first advances the node timer, then handles one of two
	/// transitions: waiting for the next step from MissionSimBaseScreen, or ending the current node
	/// once its timer passes TotalDuration. After that it fetches a new node if one is pending, and
	/// finally starts every operation of the current node whose start time has been reached.
	/// </summary>
	private void PlayMission()
	{
		_currAnimationDataTimeCounter += Time.deltaTime;
		
		// If we're waiting on a next mission step to animate.
		if (_waitingForNextStepIDFromMissionSimBaseScreen)
		{
			// -1 means the screen has not chosen a step yet. The value is set back to -1 once it
			// is consumed, so the same step is not queued twice.
			if (MissionSimBaseScreenScriptRef.NextMissionStepToAnimate != -1)
			{
				WriteAllTexturePathsIntoQueue(MissionSimBaseScreenScriptRef.NextMissionStepToAnimate);
				MissionSimBaseScreenScriptRef.NextMissionStepToAnimate = -1;
				_waitingForNextStepIDFromMissionSimBaseScreen = false;
				// An explosion requested by the screen is marked as displaying here, and it is
				// reported over when this step's last node finishes below.
				if (MissionSimBaseScreenScriptRef.NeedsToDisplayExplosion == true)
				{
					MissionSimBaseScreenScriptRef.IsDisplayingExplosion = true;
				}
			}
			else
			{
				return;
			}
		}
		else if (_currAnimationData != null)
		{
			// For example, a node with TotalDuration 3 ends on the first frame where the timer
			// reaches 3. Its layers are cleared at once, and the next node may be fetched later in
			// this same frame.
			if (_currAnimationDataTimeCounter >= _currAnimationData.TotalDuration)
			{
				_dataAnimationIndexToPlay++;

				_fetchNextAnimationData = true;
				ClearStateForNextAnimationDataFetch();

				int animationDataCount = _missionAnimation.GetAnimationDataCount(_missionStepDataAnimationIndexToPlay);				
				// With three nodes in the step, the index reaches 3 after the last one. It wraps
				// to 0, play stops here, and the screen is asked for the next step; the layers
				// stay empty until the screen answers.
				if (_dataAnimationIndexToPlay == animationDataCount)
				{
					_dataAnimationIndexToPlay = 0;
					_waitingForNextStepIDFromMissionSimBaseScreen = true;
					MissionSimBaseScreenScriptRef.MoveToNextMissionStep();
					
					// When the step that showed the explosion finishes, the explosion is reported
					// over. While ExplosionIsOver stays true, the check below fetches no new node.
					if (MissionSimBaseScreenScriptRef.IsDisplayingExplosion == true)
					{
						MissionSimBaseScreenScriptRef.ExplosionIsOver = true;
					}
					
					return;
				}
			}
		}
		
		// A node is fetched only after the coroutine has drained the path queue, so its textures
		// are already in _texturesQueue. If fetching fails, the method returns and tries again on
		// a later frame.
		if ((_fetchNextAnimationData == true) && (_coroutineCanAndIsFetchingTextures == false) && (MissionSimBaseScreenScriptRef.ExplosionIsOver == false))
		{		
			if (FetchNextAnimationData() == true)
			{
				_fetchNextAnimationData = false;
				// Resets the timer so that time spent waiting for textures or for the next step
				// does not count toward the new node's operations.
				ResetInternalDataBeforeNextAnimationDataNodePlayback();
			}
			else
			{
				return;
			}
		}
		
		// Once every operation of the node has started, nothing more happens until the node's
		// duration runs out.
		if (_allOperationsFromCurrAnimationDataHaveStarted == true)
		{
			return;
		}
		
		// Operations start strictly in list order. The loop stops at the first operation whose
		// StartTime is not yet reached, so a later entry never starts before it, even if its own
		// start time has passed. Several operations can start in one frame, and an operation of a
		// type not listed below is passed over because the index still advances.
		while (_currAnimationData != null)
		{
			if (_operationToProcessIndex == _currAnimationData.Operations.Count)
			{
				_allOperationsFromCurrAnimationDataHaveStarted = true;
				break;
			}
			else
			{
				if (_currAnimationDataTimeCounter >=
					_currAnimationData.Operations[_operationToProcessIndex].StartTime)
				{
					if (_currAnimationData.Operations[_operationToProcessIndex] is MissionAnimation.AnimationDataOperationTranslation)
					{
						ProcessAnimationDataOperationTranslation(_currAnimationData.Operations[_operationToProcessIndex] as MissionAnimation.AnimationDataOperationTranslation);
					}
					else if (_currAnimationData.Operations[_operationToProcessIndex] is MissionAnimation.AnimationDataOperationRotation)
					{
						ProcessAnimationDataOperationRotation(_currAnimationData.Operations[_operationToProcessIndex] as MissionAnimation.AnimationDataOperationRotation);
					}
					else if (_currAnimationData.Operations[_operationToProcessIndex] is MissionAnimation.AnimationDataOperationScaling)
					{
						ProcessAnimationDataOperationScaling(_currAnimationData.Operations[_operationToProcessIndex] as MissionAnimation.AnimationDataOperationScaling);
					}
					else if (_currAnimationData.Operations[_operationToProcessIndex] is MissionAnimation.AnimationDataOperationColor)
					{
						ProcessAnimationDataOperationColor(_currAnimationData.Operations[_operationToProcessIndex] as MissionAnimation.AnimationDataOperationColor);
					}
					else if (_currAnimationData.Operations[_operationToProcessIndex] is MissionAnimation.AnimationDataOperationChangeZIndex)
					{
						ProcessAnimationDataOperationChangeZIndex(_currAnimationData.Operations[_operationToProcessIndex] as MissionAnimation.AnimationDataOperationChangeZIndex);
					}
					else if (_currAnimationData.Operations[_operationToProcessIndex] is MissionAnimation.AnimationDataOperationCameraShake)
					{
						ProcessAnimationDataOperationCameraShake(_currAnimationData.Operations[_operationToProcessIndex] as MissionAnimation.AnimationDataOperationCameraShake);
					}
					else if (_currAnimationData.Operations[_operationToProcessIndex] is MissionAnimation.AnimationDataOperationSetMusicFadeTimes)
					{
						ProcessAnimationDataOperationSetMusicFadeTimes(_currAnimationData.Operations[_operationToProcessIndex] as MissionAnimation.AnimationDataOperationSetMusicFadeTimes);
					}
					else if (_currAnimationData.Operations[_operationToProcessIndex] is MissionAnimation.AnimationDataOperationPlayMusic)
					{
						ProcessAnimationDataOperationPlayMusic(_currAnimationData.Operations[_operationToProcessIndex] as MissionAnimation.AnimationDataOperationPlayMusic);
					}
					else if (_currAnimationData.Operations[_operationToProcessIndex] is MissionAnimation.AnimationDataOperationStopMusic)
					{
						ProcessAnimationDataOperationStopMusic(_currAnimationData.Operations[_operationToProcessIndex] as MissionAnimation.AnimationDataOperationStopMusic);
					}
					else if (_currAnimationData.Operations[_operationToProcessIndex] is MissionAnimation.AnimationDataOperationPlaySndFX)
					{
						ProcessAnimationDataOperationPlaySndFX(_currAnimationData.Operations[_operationToProcessIndex] as MissionAnimation.AnimationDataOperationPlaySndFX);
					}
					else if (_currAnimationData.Operations[_operationToProcessIndex] is MissionAnimation.AnimationDataOperationStopSndFX)
					{
						ProcessAnimationDataOperationStopSndFX(_currAnimationData.Operations[_operationToProcessIndex] as MissionAnimation.AnimationDataOperationStopSndFX);
					}
					_operationToProcessIndex++;
				}
				else
				{
					// Break here since we're not ready to start this operation.
					break;
				}
			}
		}		
	}
	
	/// <summary>
	/// Ends the current node by dropping it, zeroing the timer and operation index, and hiding the
	/// layers it used. The layer count is read before _IDAssetEntry is cleared, because only that
	/// many layers from index 0 were filled by FetchNextAnimationData. Each such layer loses its
	/// texture, has its tweens stopped and rewound, and is parked at (10000, 10000) with zero scale
	/// so it draws nothing. The base node is also returned to the origin in case a camera shake was
	/// still running.
	/// </summary>
	private void ClearStateForNextAnimationDataFetch()
	{
		_currAnimationData = null;
		_currAnimationDataTimeCounter = 0.0f;
		_operationToProcessIndex = 0;
		_allOperationsFromCurrAnimationDataHaveStarted = false;

				int layersCount = _IDAssetEntry.Count;
				_IDAssetEntry.Clear();
				
				for (int i = 0; i < layersCount; i++)
				{
					Layers[i].GetComponent<UITexture>().mainTexture = null;
					Layers[i].GetComponent<TweenPosition>().enabled = false;
					Layers[i].GetComponent<TweenPosition>().ResetToBeginning();
					Layers[i].GetComponent<TweenRotation>().enabled = false;
					Layers[i].GetComponent<TweenRotation>().ResetToBeginning();
					Layers[i].GetComponent<TweenScale>().enabled = false;
					Layers[i].GetComponent<TweenScale>().ResetToBeginning();
					Layers[i].GetComponent<TweenColor>().enabled = false;
					Layers[i].GetComponent<TweenColor>().ResetToBeginning();
					Layers[i].transform.localPosition = new Vector3(10000.0f, 10000.0f, 0.0f);
					Layers[i].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
					Layers[i].transform.localRotation = Quaternion.identity;
				}
				
				ResetLayersBaseNodeTweenPositionScript();	
	}
	
	private void ResetInternalDataBeforeNextAnimationDataNodePlayback()
	{
		_currAnimationDataTimeCounter = 0.0f;
	}
	
	/// <summary>
	/// Stops any camera shake tween and puts the base node back at the origin, undoing the shake
	/// offset.
	/// </summary>
	private void ResetLayersBaseNodeTweenPositionScript()
	{
		TweenPosition tweenPositionScriptRef = LayersBaseNode.GetComponent<TweenPosition>();
		tweenPositionScriptRef.enabled = false;
		tweenPositionScriptRef.ResetToBeginning();
		LayersBaseNode.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// Loads the node at the current step and node index onto the layers. For each of the node's
	/// layers in turn, it takes the next texture from _texturesQueue, sizes the UITexture to that
	/// texture, and applies the initial position (z 0), scale and rotation. It then records the
	/// layer ID against its index in _IDAssetEntry so that operations can find the layer. It
	/// returns false when the node index is past the step's node count, or when the texture queue
	/// runs dry before all layers are filled.
	/// </summary>
	private bool FetchNextAnimationData()
	{
		// Check if we are out of bounds - avoid crash on IndexOutOfBounds
		if (_dataAnimationIndexToPlay < _missionAnimation.GetAnimationDataCount(_missionStepDataAnimationIndexToPlay)) 
		{
			_currAnimationData = _missionAnimation.GetAnimationData(_missionStepDataAnimationIndexToPlay, _dataAnimationIndexToPlay);

			// Layers are taken from index 0 upward, so a node must have no more layers than the
			// Layers array holds.
			int layerIndex = 0;

				foreach (KeyValuePair<string, MissionAnimation.Layer> entry in _currAnimationData.Layers)
				{
					MissionAnimation.Layer layer = entry.Value;
					
				 	UITexture uiTextureRef = Layers[layerIndex].GetComponent<UITexture>();
					
					if (this._texturesQueue.Count == 0)
					{
						Debug.LogError("The queue is empty! Attempting to retrieve layer " + layer.ID);
						return false;
					}
					
					uiTextureRef.mainTexture = this._texturesQueue.Dequeue();

					uiTextureRef.width = uiTextureRef.mainTexture.width;
					uiTextureRef.height = uiTextureRef.mainTexture.height;

					Layers[layerIndex].transform.localPosition = new Vector3(layer.InitialPos.x, layer.InitialPos.y, 0.0f);
					Layers[layerIndex].transform.localScale = new Vector3(layer.InitialScalingFactorX, layer.InitialScalingFactorY, 1.0f);

					Layers[layerIndex].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, layer.InitialRotation);

					// Dictionary.Add throws on a duplicate key, so layer IDs within one node must
					// be distinct.
					_IDAssetEntry.Add(layer.ID, layerIndex);
					layerIndex++;
				}

			return true;

		}
		return false;
	}
	
	// When animation data nodes are created, all subsequent operations reference these.
	// When an aniamtion node is destroyed, the playback of these operations has to stop.

	private System.Collections.IEnumerator TexturesPrefetchCoroutine()
	{
		while (true)
		{	
			if (_coroutineCanAndIsFetchingTextures == false)
			{
				yield return null;
				continue;
			}
		
			float beginTime = Time.time;
			Debug.Log("TexturesPrefetchCoroutine. Beginning fetching process.");
			string texturePath = null;
			while (this._texturePathsQueue.Count > 0)
			{
				texturePath = this._texturePathsQueue.Dequeue();
				// Paths are looked up under MissionAnimationsImages in Resources. A missing
				// texture is logged but still enqueued as null, which keeps the textures in step
				// with the paths.
				Texture tex = Resources.Load("MissionAnimationsImages/" + texturePath) as Texture;
				if (tex == null)
				{
					Debug.LogError("Cannot find texture " + texturePath);
				}
				this._texturesQueue.Enqueue(tex);
				yield return null;
			}
			_coroutineCanAndIsFetchingTextures = false;
			Debug.Log("TexturesPrefetchCoroutine. Ending fetching process. Process took: " + (Time.time - beginTime));
		}
	}
	
	/// <summary>
	/// Once started, this coroutine runs for the life of the component. While the fetch flag is
	/// down it idles one frame at a time. When the flag is raised, it drains _texturePathsQueue one
	/// path per frame, loading each texture from the bundle the mapping table names. Lowering the
	/// flag after the last path is what lets PlayMission fetch the next node.
	/// </summary>
	private System.Collections.IEnumerator GetTexturesFromBundle()
	{
		while (true)
		{	
			if (_coroutineCanAndIsFetchingTextures == false)
			{
				yield return null;
				continue;
			}

			float beginTime = Time.time;
			string texturePath = null;
			while (this._texturePathsQueue.Count > 0)
			{
				Texture tex = null;
				texturePath = this._texturePathsQueue.Dequeue();
				
				int assetBundleIndex = -1;
				// A texture missing from its bundle is still enqueued as null. A path with no
				// mapping entry, or whose index lies outside _assetBundles, adds nothing to
				// _texturesQueue.
				if (_imagesToAssetBundlesMappingTable.TryGetValue(texturePath, out assetBundleIndex))
				{
					Debug.Log("Texture path: " + texturePath + ". Asset bundle index: " + assetBundleIndex + ". Asset bundles count: " + _assetBundles.Count);
					if ((assetBundleIndex >= 0) && (assetBundleIndex < _assetBundles.Count))
					{
						tex = _assetBundles[assetBundleIndex].Load(texturePath) as Texture;
						if (tex == null)
						{
							Debug.LogError("Cannot find texture " + texturePath);
						}
						this._texturesQueue.Enqueue(tex);
					}
				}
				else
				{
					Debug.LogError("Cannot find the asset bundle associated to texture " + texturePath);
				}
				
				yield return null;
			}
			_coroutineCanAndIsFetchingTextures = false;
			Debug.Log("GetTexturesFromBundle. Ending fetching process. Process took: " + (Time.time - beginTime));
		}
	}
	
	/// <summary>
	/// WriteAllTexturePathsIntoQueue fills this queue and the fetching coroutine drains it. The
	/// coroutine in turn fills _texturesQueue, which FetchNextAnimationData drains in the same
	/// order.
	/// </summary>
	private Queue<string> _texturePathsQueue = new Queue<string>();

	private Queue<Texture> _texturesQueue = new Queue<Texture>();
	
	/// <summary>
	/// Raised when a mission is prepared or the current node ends, and lowered once
	/// FetchNextAnimationData succeeds.
	/// </summary>
	private bool _fetchNextAnimationData = true;
	
	private MissionAnimation _missionAnimation = new MissionAnimation();
	private bool _missionLoaded = false;

	private List<AssetBundle> _assetBundles = new List<AssetBundle>();
	/// <summary>
	/// Maps each texture path to a position in _assetBundles.
	/// </summary>
	private Dictionary<string, int> _imagesToAssetBundlesMappingTable = new Dictionary<string, int>();

	/// <summary>
	/// Set when a step's last node ends, and cleared when MissionSimBaseScreen supplies the next
	/// step.
	/// </summary>
	private bool _waitingForNextStepIDFromMissionSimBaseScreen = false;

	private MissionAnimation.MissionStepAnimationData _missionStepAnimationData = null;

	private float _currAnimationDataTimeCounter = 0.0f;
	private float _totalAnimationDataTimeCounter = 0.0f;
	
	/// <summary>
	/// Index of the next operation of _currAnimationData to start; the node's Operations list is
	/// consumed front to back.
	/// </summary>
	private int _operationToProcessIndex = 0;
	private bool _allOperationsFromCurrAnimationDataHaveStarted = false;
	
	// Keys that we use are the Assets IDs.
		// Values are indexes into Layers.
		private Dictionary<string, int> _IDAssetEntry = new Dictionary<string, int>();
	
	// Reference to current animation data node that is currently being played.
	private MissionAnimation.AnimationData _currAnimationData = null;
	
	// Flag to stop coroutine from RE-fetching the same textures over and over. Flag will be set when textures are finished prefetching.
	private bool _coroutineCanAndIsFetchingTextures = false;
	
	// When the shakes are finished, we gotta reset the layers base node.
	private IEnumerator WaitAndEndCameraShake(float waitTime)
	{
		// WaitForSeconds uses scaled time, so pausing during a shake lengthens the shake.
		yield return new WaitForSeconds(waitTime);
		
		ResetLayersBaseNodeTweenPositionScript();
	}
	
	//
	// Methods that process all possible animation data operations.
	//
	
	private void ProcessAnimationDataOperationTranslation(MissionAnimation.AnimationDataOperationTranslation animationDataOperation)
	{
		int assetIndex;
		// An operation naming an asset ID that is not on the current node is ignored. The tween
		// keeps the layer's current z, so a z index set earlier survives the move, and
		// ResetToBeginning before Play restarts the tween from the new start point.
		if (_IDAssetEntry.TryGetValue(animationDataOperation.AssetID, out assetIndex))
		{
			GameObject assetNode = Layers[assetIndex];
			TweenPosition assetTweenPositionScriptRef = assetNode.GetComponent<TweenPosition>();
			assetTweenPositionScriptRef.enabled = true;
			assetTweenPositionScriptRef.duration = animationDataOperation.Duration;
			assetTweenPositionScriptRef.animationCurve = AnimationCurvesProviderScriptRef.GetAnimationCurve(animationDataOperation.AnimationCurveNumber);
			assetTweenPositionScriptRef.from = new Vector3(animationDataOperation.StartX, animationDataOperation.StartY, assetNode.transform.localPosition.z);
			assetTweenPositionScriptRef.to = new Vector3(animationDataOperation.EndX, animationDataOperation.EndY, assetNode.transform.localPosition.z);
			assetTweenPositionScriptRef.ResetToBeginning();
			assetTweenPositionScriptRef.Play(true);
		}
	}
	
	private void ProcessAnimationDataOperationRotation(MissionAnimation.AnimationDataOperationRotation animationDataOperation)
	{
		int assetIndex;
		// If the node is displayed already.
		if (_IDAssetEntry.TryGetValue(animationDataOperation.AssetID, out assetIndex))
		{
			GameObject assetNode = Layers[assetIndex];
			TweenRotation assetTweenRotationScriptRef = assetNode.GetComponent<TweenRotation>();
			assetTweenRotationScriptRef.enabled = true;
			assetTweenRotationScriptRef.duration = animationDataOperation.Duration;
			assetTweenRotationScriptRef.animationCurve = AnimationCurvesProviderScriptRef.GetAnimationCurve(animationDataOperation.AnimationCurveNumber);
			// Only the rotation around z is tweened, from StartAngle to EndAngle.
			assetTweenRotationScriptRef.from = new Vector3(0.0f, 0.0f, animationDataOperation.StartAngle);
			assetTweenRotationScriptRef.to = new Vector3(0.0f, 0.0f, animationDataOperation.EndAngle);
			assetTweenRotationScriptRef.ResetToBeginning();
			assetTweenRotationScriptRef.Play(true);
		}
	}
	
	private void ProcessAnimationDataOperationScaling(MissionAnimation.AnimationDataOperationScaling animationDataOperation)
	{
		int assetIndex;
		if (_IDAssetEntry.TryGetValue(animationDataOperation.AssetID, out assetIndex))
		{
			GameObject assetNode = Layers[assetIndex];
			TweenScale assetTweenScaleScriptRef = assetNode.GetComponent<TweenScale>();
			UITexture assetUiTextureRef = assetNode.GetComponent<UITexture>();
			assetTweenScaleScriptRef.enabled = true;
			assetTweenScaleScriptRef.duration = animationDataOperation.Duration;
			assetTweenScaleScriptRef.animationCurve = AnimationCurvesProviderScriptRef.GetAnimationCurve(animationDataOperation.AnimationCurveNumber);
			// z scale stays 1, matching the initial scale set in FetchNextAnimationData.
			assetTweenScaleScriptRef.from = new Vector3(animationDataOperation.StartFactorX, animationDataOperation.StartFactorY, 1.0f);
			assetTweenScaleScriptRef.to = new Vector3(animationDataOperation.EndFactorX, animationDataOperation.EndFactorY, 1.0f);
			assetTweenScaleScriptRef.ResetToBeginning();
			assetTweenScaleScriptRef.Play(true);
		}
	}

	private void ProcessAnimationDataOperationColor(MissionAnimation.AnimationDataOperationColor animationDataOperation)
	{
		int assetIndex;
		if (_IDAssetEntry.TryGetValue(animationDataOperation.AssetID, out assetIndex))
		{
			GameObject assetNode = Layers[assetIndex];
			TweenColor assetTweenColorScriptRef = assetNode.GetComponent<TweenColor>();
			assetTweenColorScriptRef.enabled = true;
			assetTweenColorScriptRef.duration = animationDataOperation.Duration;
			assetTweenColorScriptRef.animationCurve = AnimationCurvesProviderScriptRef.GetAnimationCurve(animationDataOperation.AnimationCurveNumber);
			assetTweenColorScriptRef.from = new Color(animationDataOperation.StartColor.r, animationDataOperation.StartColor.g, animationDataOperation.StartColor.b, animationDataOperation.StartColor.a);
			assetTweenColorScriptRef.to = new Color(animationDataOperation.EndColor.r, animationDataOperation.EndColor.g, animationDataOperation.EndColor.b, animationDataOperation.EndColor.a);
			assetTweenColorScriptRef.ResetToBeginning();
			assetTweenColorScriptRef.Play(true);
		}
	}

	private void ProcessAnimationDataOperationChangeZIndex(MissionAnimation.AnimationDataOperationChangeZIndex animationDataOperation)
	{
		int assetIndex;
		if (_IDAssetEntry.TryGetValue(animationDataOperation.AssetID, out assetIndex))
		{
			GameObject assetNode = Layers[assetIndex];
			// Layer z becomes BaseZForLayers plus NewZIndex, so NewZIndex 3 gives z 13; x and y
			// are kept.
			assetNode.transform.localPosition = new Vector3(assetNode.transform.localPosition.x, assetNode.transform.localPosition.y, MsnSimPlayer.BaseZForLayers + animationDataOperation.NewZIndex);
		}
	}
	
	/// <summary>
	/// Shakes all layers together by ping-ponging the base node between minus and plus the
	/// excursions. Each leg lasts 1 / Frequency seconds, so Frequency 4 gives 0.25 s from one
	/// extreme to the other. After Duration seconds, WaitAndEndCameraShake stops the tween and
	/// recentres the node.
	/// </summary>
	private void ProcessAnimationDataOperationCameraShake(MissionAnimation.AnimationDataOperationCameraShake animationDataOperation)
	{
		TweenPosition layersBaseNodeTweenPositionScriptRef = LayersBaseNode.GetComponent<TweenPosition>();
		layersBaseNodeTweenPositionScriptRef.enabled = true;
		layersBaseNodeTweenPositionScriptRef.style = UITweener.Style.PingPong;
		layersBaseNodeTweenPositionScriptRef.duration = 1.0f / animationDataOperation.Frequency;
		layersBaseNodeTweenPositionScriptRef.from = new Vector3((float)-animationDataOperation.HorizontalExcursion, (float)-animationDataOperation.VerticalExcursion, LayersBaseNode.transform.localPosition.z);
		layersBaseNodeTweenPositionScriptRef.to = new Vector3((float)animationDataOperation.HorizontalExcursion, (float)animationDataOperation.VerticalExcursion, LayersBaseNode.transform.localPosition.z);
		layersBaseNodeTweenPositionScriptRef.ResetToBeginning();
		layersBaseNodeTweenPositionScriptRef.Play(true);
		StartCoroutine(WaitAndEndCameraShake(animationDataOperation.Duration));
	}
	
	/// <summary>
	/// Writes the fade times onto the audio controller cached in Start; they stay set until another
	/// such operation overwrites them.
	/// </summary>
	private void ProcessAnimationDataOperationSetMusicFadeTimes(MissionAnimation.AnimationDataOperationSetMusicFadeTimes animationDataOperation)
	{
		_audioControllerScriptRef.specifyCrossFadeInAndOutSeperately = true;
		_audioControllerScriptRef.musicCrossFadeTime_In = animationDataOperation.FadeInTime;
		_audioControllerScriptRef.musicCrossFadeTime_Out = animationDataOperation.FadeOutTime;
	}
	
	private void ProcessAnimationDataOperationPlayMusic(MissionAnimation.AnimationDataOperationPlayMusic animationDataOperation)
	{
		// Passes Volume, 0 and Offset to PlayMusic. Looping is set on the returned object
		// afterwards, and a null result is only logged.
		AudioObject currMusicAudioObjectStarted = AudioController.PlayMusic(animationDataOperation.AssetID, animationDataOperation.Volume, 0.0f, animationDataOperation.Offset);
		if (currMusicAudioObjectStarted != null)
		{
			currMusicAudioObjectStarted.audio.loop = animationDataOperation.Loop;
		}
		else
		{
			Debug.LogError("Cannot play music " + animationDataOperation.AssetID);
		}
	}

	private void ProcessAnimationDataOperationStopMusic(MissionAnimation.AnimationDataOperationStopMusic animationDataOperation)
	{
		AudioController.StopMusic(animationDataOperation.FadeOutTime);
	}
	
	private void ProcessAnimationDataOperationPlaySndFX(MissionAnimation.AnimationDataOperationPlaySndFX animationDataOperation)
	{
		// When _isCrewedMission is false, sound effects whose IDs start with us_cht or ru_cht are
		// neither played nor stopped.
		if (_isCrewedMission == false)
		{
			if ((animationDataOperation.AssetID.StartsWith("us_cht")) || (animationDataOperation.AssetID.StartsWith("ru_cht")))
			{
				return;
			}
		}

		Debug.Log("Playing " + animationDataOperation.AssetID + " at volume " + animationDataOperation.Volume);
		AudioObject currSndFXAudioObjectStarted = AudioController.Play(animationDataOperation.AssetID, animationDataOperation.Volume, 0.0f, 0.0f);
		if (currSndFXAudioObjectStarted == null)
		{
			Debug.LogError("Cannot play snd fx " + animationDataOperation.AssetID);
		}
	}

	private void ProcessAnimationDataOperationStopSndFX(MissionAnimation.AnimationDataOperationStopSndFX animationDataOperation)
	{
		if (_isCrewedMission == false)
		{
			if ((animationDataOperation.AssetID.StartsWith("us_cht")) || (animationDataOperation.AssetID.StartsWith("ru_cht")))
			{
				return;
			}
		}

		AudioController.Stop(animationDataOperation.AssetID, animationDataOperation.FadeOutTime);
	}
	
	// End mission.
	public void EndMission()
	{
		// Unload(false) frees the bundles but keeps textures already loaded from them, so layers
		// showing those textures are not blanked.
		ClearMissionBundle();
	}
	
	private void ClearMissionBundle()
	{
		foreach (AssetBundle assetBundle in _assetBundles)
		{
			assetBundle.Unload(false);
		}
		_assetBundles.Clear();
	}
}
