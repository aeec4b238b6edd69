/*
 * Gives UI widgets shared access to six scene-wide components, which Initialize looks up by
 * GameObject name. Start runs Initialize only if it has not already completed, so a subclass can
 * call it earlier itself. ETRDResultsOverlay does this: its override calls the base version first.
 * The properties stay null until their lookup succeeds.
 */
using UnityEngine;

public class WidgetEventReceiver : MonoBehaviour
{
	#region Private variables
	private GamePlayer _gamePlayerScriptRef;
	private GameWorld _gameWorldScriptRef;
	private SceneOrchestrator _sceneOrchestratorScriptRef;
	private AssetsProvider _assetsProviderScriptRef;
	private PBEMManager _pbemManagerScriptRef;
	private AmbientMusicManager _ambientMusicManagerScriptRef;
	#endregion

	#region Encapsulated variables
	//Encapsulated read-only variables
	public GamePlayer GamePlayerScriptRef { get { return _gamePlayerScriptRef; } }
	public GameWorld GameWorldScriptRef { get { return _gameWorldScriptRef; } }
	public SceneOrchestrator SceneOrchestratorScriptRef { get { return _sceneOrchestratorScriptRef; } }
	public AssetsProvider AssetsProviderScriptRef { get { return _assetsProviderScriptRef; } }
	public PBEMManager PBEMManagerScriptRef { get { return _pbemManagerScriptRef; } }
	public AmbientMusicManager AmbientMusicManagerScriptRef { get { return _ambientMusicManagerScriptRef; } }

	//Protected variables
	protected bool _initializeFunctionHasExecuted;
	#endregion

	#region MonoBehaviour Functions
	/// <summary>
	/// If Initialize already succeeded, for example when called early by a subclass, Start skips it
	/// so the lookups are not repeated.
	/// </summary>
	protected virtual void Start()
	{
		if(_initializeFunctionHasExecuted == false)
		{
			Initialize ();
		}
	}
	#endregion

	#region Public API Functions
	//In cases where Awake() will be too slow to initialize variables, the initialize function allows forcing the initialization via Start() by overriden classes.
	public virtual void Initialize()
	{
		//GamePlayer script instance
		_gamePlayerScriptRef = GameObject.Find("GamePlayer").GetComponent<GamePlayer>();
		// Each failed check logs an error and returns. Later references stay null and the flag
		// stays false, so the lookups are retried the next time Initialize is called.
		if(_gamePlayerScriptRef == null)
		{
			Debug.LogError("GamePlayer script not found!");
			return;
		}

		//GameWorld script instance
		_gameWorldScriptRef = GameObject.Find("GameWorld").GetComponent<GameWorld>();
		if(_gameWorldScriptRef == null)
		{
			Debug.LogError("GameWorld script not found!");
			return;
		}

		//SceneOrchestrator Instance
		_sceneOrchestratorScriptRef = GameObject.Find("SceneOrchestrator").GetComponent<SceneOrchestrator>();
		if(_sceneOrchestratorScriptRef == null)
		{
			Debug.LogError("SceneOrchestrator script not found!");
			return;
		}

		//AssetsProvider Instance
		_assetsProviderScriptRef = GameObject.Find("AssetsProvider").GetComponent<AssetsProvider>();
		if(_assetsProviderScriptRef == null)
		{
			Debug.LogError("AssetsProvider script not found!");
			return;
		}

		//PBEMManager Instance
		_pbemManagerScriptRef = GameObject.Find("PBEMManager").GetComponent<PBEMManager>();
		if(_pbemManagerScriptRef == null)
		{
			Debug.LogError("PBEMManager script not found!");
			return;
		}

		//AmbientMusicManager Instance
		_ambientMusicManagerScriptRef = GameObject.Find("AmbientMusicManager").GetComponent<AmbientMusicManager>();
		if(_ambientMusicManagerScriptRef == null)
		{
			Debug.LogError("AmbientMusicManager script not found!");
			return;
		}

		// Set only after all six components are found. Start relies on this flag to decide whether
		// Initialize still needs to run.
		_initializeFunctionHasExecuted = true;
	}
	#endregion
}
