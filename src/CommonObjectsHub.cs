using UnityEngine;

/// <summary>
/// Holds references to shared components and has no methods, so each field is whatever the
/// Inspector or other code assigns to it.
/// </summary>
public class CommonObjectsHub : MonoBehaviour
{
    /// <summary>
    /// Unity serializes these public fields, and any field left unassigned stays null.
    /// </summary>
    public GameWorld GameWorldScriptRef;
    public SceneOrchestrator SceneOrchestratorScriptRef;
    public GamePlayer GamePlayerScriptRef;
    public Camera UIRootCamera;
    public AudioController AudioControllerScriptRef;
    public AmbientMusicManager AmbientMusicManagerScriptRef;
    public AssetsProvider AssetsProviderScriptRef;
    public GeneralInputManager GeneralInputManagerScriptRef;
    public MsnAnimsBundlesLocalizer MsnAnimsBundlesLocalizerScriptRef;
    public PBEMManager PBEMManagerScriptRef;
}
