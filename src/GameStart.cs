/*
 * Builds the first scene in code. It opens a scene, creates each game object and adds its
 * components, links the objects to each other, and closes the scene. Only then does it start the
 * frame loop, which reads commands from standard input and uses UICommands.Execute as the handler.
 * The GameWorld object and the MultiplayerManagers object each get their own managers of several
 * shared types. CommonObjectsHub gathers references to the main objects.
 */
using System;
using UnityEngine;

/// <summary>
/// The program's start. It creates the objects of the game's first scene, with their components
/// and the references the scene sets on them, then hands over to the engine's frame loop, which
/// plays the game with typed commands. SceneOrchestrator.Start then pushes the first scene.
/// </summary>
public static class GameStart
{
	public static void Main(string[] args)
	{
		Boot();
		FrameLoop.Run(Console.In, UICommands.Execute);
	}

	public static void Boot()
	{
		// BeginScene pairs with the EndScene call at the end of Boot, and every object is created
		// between the two.
		FrameLoop.BeginScene();

		// These five managers repeat types that are also added to the GameWorld object. This
		// second set sits on its own object, which GameWorld reaches through its
		// MultiplayerManagers field.
		GameObject multiplayerManagers = new GameObject("MultiplayerManagers");
		multiplayerManagers.AddComponent<MissionComponentsManager>();
		multiplayerManagers.AddComponent<ProgramsManager>();
		multiplayerManagers.AddComponent<MissionsSimulationsManager>();
		multiplayerManagers.AddComponent<GoalsManager>();
		multiplayerManagers.AddComponent<MissionsConfigurationsManager>();

		GameObject gameWorldObject = new GameObject("GameWorld");
		gameWorldObject.AddComponent<DataScriptsManager>();
		gameWorldObject.AddComponent<TextScriptsManager>();
		gameWorldObject.AddComponent<ProgramsManager>();
		gameWorldObject.AddComponent<MissionsConfigurationsManager>();
		gameWorldObject.AddComponent<GoalsManager>();
		gameWorldObject.AddComponent<MissionComponentsManager>();
		gameWorldObject.AddComponent<MissionsSimulationsManager>();
		gameWorldObject.AddComponent<TasksManager>();
		gameWorldObject.AddComponent<PersonnelManager>();
		gameWorldObject.AddComponent<MissionAssignmentsManager>();
		gameWorldObject.AddComponent<SpaceComplexDataManager>();
		gameWorldObject.AddComponent<CampaignManager>();
		gameWorldObject.AddComponent<RandomEventsManager>();
		gameWorldObject.AddComponent<ConstantsManager>();
		gameWorldObject.AddComponent<UIComponentsTextScriptsManager>();
		// GameWorld is added after the managers on the same object, and it is the only component
		// of that object whose reference Boot keeps.
		GameWorld gameWorld = gameWorldObject.AddComponent<GameWorld>();
		gameWorld.MultiplayerManagers = multiplayerManagers;

		GamePlayer gamePlayer = new GameObject("GamePlayer").AddComponent<GamePlayer>();
		AssetsProvider assetsProvider = new GameObject("AssetsProvider").AddComponent<AssetsProvider>();
		AudioController audioController = new GameObject("AudioController").AddComponent<AudioController>();
		// The scene's audio controller comes with the categories the game loads its clips into.
		foreach (string category in new string[] { "MainPlaylist", "MissionAnimationsThemes", "MissionAnimationsSndFXs" })
		{
			// Categories are registered through a static call, not on the instance created just
			// above.
			AudioController.NewCategory(category);
		}
		AmbientMusicManager ambientMusicManager = new GameObject("AmbientMusicManager").AddComponent<AmbientMusicManager>();
		GeneralInputManager generalInputManager = new GameObject("GeneralInputManager").AddComponent<GeneralInputManager>();
		MsnAnimsBundlesLocalizer msnAnimsBundlesLocalizer = new GameObject("MsnAnimsBundlesLocalizer").AddComponent<MsnAnimsBundlesLocalizer>();
		new GameObject("ResourcesGarbageCollector").AddComponent<ResourcesGarbageCollector>();

		// The UI root holds the cameras, the parents of the base screens and overlays, and the
		// black screen the scene changes fade through.
		GameObject uiRoot = new GameObject("UI Root");
		uiRoot.AddComponent<UIRoot>();
		uiRoot.AddComponent<ResolutionController>();
		GameObject defaultCamera = NewChild("DefaultCamera", uiRoot);
		Camera uiRootCamera = defaultCamera.AddComponent<Camera>();
		defaultCamera.AddComponent<UICamera>();
		GameObject overlaysCamera = NewChild("OverlaysUICamera", uiRoot);
		overlaysCamera.AddComponent<Camera>();
		overlaysCamera.AddComponent<UICamera>();
		GameObject blackScreenOverlay = NewChild("BlackScreenOverlay", uiRoot);
		blackScreenOverlay.AddComponent<UITexture>();
		// The tween takes the black screen's alpha from 0 to 1 in 0.3 seconds. It starts disabled,
		// so it does not run when created.
		TweenAlpha blackScreenTween = blackScreenOverlay.AddComponent<TweenAlpha>();
		blackScreenTween.from = 0f;
		blackScreenTween.to = 1f;
		blackScreenTween.duration = 0.3f;
		blackScreenTween.enabled = false;

		SceneOrchestrator sceneOrchestrator = new GameObject("SceneOrchestrator").AddComponent<SceneOrchestrator>();
		// The base screens' parent goes under the default camera and the overlays' parent goes
		// under the overlays camera, so the two kinds of screen sit under separate cameras.
		sceneOrchestrator.m_BaseUIParentTransform = NewChild("BaseUIParent", defaultCamera).transform;
		sceneOrchestrator.m_OverlayUIParentTransform = NewChild("OverlayUIParent", overlaysCamera).transform;
		sceneOrchestrator.m_DefaultCamera = defaultCamera;
		sceneOrchestrator.m_OverlaysUICamera = overlaysCamera;
		sceneOrchestrator.m_BlackScreenOverlay = blackScreenOverlay;
		sceneOrchestrator._generalInputManager = generalInputManager;
		// When the fade tween finishes it calls the orchestrator's FadeEffectFinished, which is
		// the only link set here between the fade and the orchestrator.
		EventDelegate.Add(blackScreenTween.onFinished, sceneOrchestrator.FadeEffectFinished);

		PBEMManager pbemManager = new GameObject("PBEMManager").AddComponent<PBEMManager>();
		pbemManager.SceneOrchestratorScriptRef = sceneOrchestrator;

		// The hub is created last, so every reference it stores already exists when it is set.
		CommonObjectsHub commonObjectsHub = new GameObject("CommonObjectsHub").AddComponent<CommonObjectsHub>();
		commonObjectsHub.GameWorldScriptRef = gameWorld;
		commonObjectsHub.SceneOrchestratorScriptRef = sceneOrchestrator;
		commonObjectsHub.GamePlayerScriptRef = gamePlayer;
		commonObjectsHub.UIRootCamera = uiRootCamera;
		commonObjectsHub.AudioControllerScriptRef = audioController;
		commonObjectsHub.AmbientMusicManagerScriptRef = ambientMusicManager;
		commonObjectsHub.AssetsProviderScriptRef = assetsProvider;
		commonObjectsHub.GeneralInputManagerScriptRef = generalInputManager;
		commonObjectsHub.MsnAnimsBundlesLocalizerScriptRef = msnAnimsBundlesLocalizer;
		commonObjectsHub.PBEMManagerScriptRef = pbemManager;

		FrameLoop.EndScene();
	}

	/// <summary>
	/// Creates an object and attaches it under the parent's transform. Boot uses it for the two
	/// cameras, the black screen and the two UI parents.
	/// </summary>
	private static GameObject NewChild(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
