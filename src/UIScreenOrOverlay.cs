/*
 * Base MonoBehaviour for UI screens and overlays. Initialize runs from Start unless it was already
 * called by hand. It pulls shared manager references from the "CommonObjectsHub" object,
 * deactivates the listed objects, and then either loads or hides the widescreen filler textures.
 * Subclasses fill in the empty reactivate, deactivate and refresh hooks, while Update refreshes
 * the listed UIPanels once after RefreshUIPanels(true). Helpers instantiate prefabs under grids
 * and tables, rebuild the four-slot SET assignment grid and keep the player's assignment records
 * in step with it, and pick employee assignment icons through AssetsProvider callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenOrOverlay : MonoBehaviour {
  /// <summary>
  /// Passed as-is to AssetsProvider.GetFillerPanelTexture; Invalid is pinned to -1, so Medium,
  /// Narrow, Wide and NewsScreen take 0 to 3.
  /// </summary>
  public enum FillerTextureT { Invalid = -1, Medium, Narrow, Wide, NewsScreen }
  
  public FillerTextureT FillerTextureType;
  
  /// <summary>
  /// Fillers are requested only when both sides are assigned; if either is null,
  /// AssignWidescreenFillersUITextures does nothing.
  /// </summary>
  public UITexture WidescreenFillerUITextureLeftSide;
  public UITexture WidescreenFillerUITextureRightSide;
  
  /// <summary>
  /// Walked by RefreshAllUIPanels, so the array and its entries must be non-null whenever a refresh
  /// runs.
  /// </summary>
  public UIPanel[] UIPanelsToRefresh;
  /// <summary>
  /// Its Length is read on every PlayUITweenersOnOverlayAddRemove call, so the array must exist
  /// even when it is empty.
  /// </summary>
  public UITweener[] UITweenersToPlayOnOverlayAddRemove; //Used for UIPanels that need to call UI tweeners when the Overlay is Added and Removed.
  
  /// <summary>
  /// Deactivated inside Initialize rather than in Start itself, so a manual early Initialize hides
  /// them at that moment.
  /// </summary>
  public GameObject[] ObjectsToDeactivateOnStart;
  
  //Script references assigned in Initialize.
  protected GameWorld _gameWorldScriptRef;
  protected SceneOrchestrator _sceneOrchestratorScriptRef;
  private GamePlayer _gamePlayerScriptRef;
  private AssetsProvider _assetsProviderScriptRef;
  private GeneralInputManager _generalInputManager;
  private MsnAnimsBundlesLocalizer _msnAnimsBundlesLocalizer;
  private PBEMManager _pbemManager;
  protected UIComponentsTextScriptsManager _UIComponentsTextScriptsManagerScriptRef;
  protected Camera _UIRootCamera;
  protected AmbientMusicManager _ambientMusicManagerScriptRef;
  
  //Script references assigned in Initialize.
  public GameWorld GameWorldScriptRef { get { return _gameWorldScriptRef; } }
  public SceneOrchestrator SceneOrchestratorScriptRef { get { return _sceneOrchestratorScriptRef; } }
  public GamePlayer GamePlayerScriptRef { get { return _gamePlayerScriptRef; } }
  public AssetsProvider AssetsProviderScriptRef { get { return _assetsProviderScriptRef; } }
  public GeneralInputManager GeneralInputManagerScriptRef { get { return _generalInputManager; } }
  public MsnAnimsBundlesLocalizer MsnAnimsBundlesLocalizerScriptRef { get { return _msnAnimsBundlesLocalizer; } }
  public PBEMManager PBEMManagerScriptRef { get { return _pbemManager; } }
  public UIComponentsTextScriptsManager UIComponentsTextScriptsManagerScriptRef { get { return _UIComponentsTextScriptsManagerScriptRef; } }
  public Camera UIRootCameraScriptRef { get { return _UIRootCamera; } }
  public AmbientMusicManager AmbientMusicManagerScriptRef { get { return _ambientMusicManagerScriptRef; } }
  
  /// <summary>
  /// Set only when Initialize runs to its end; an early return for a missing
  /// UIComponentsTextScriptsManager leaves it false.
  /// </summary>
  protected bool _initializeFunctionHasExecuted;

  /// <summary>
  /// Empty hooks for subclasses; nothing in this class calls them, so whoever invokes them decides
  /// when they run.
  /// </summary>
  public virtual void OnReactivate() { }
  public virtual void OnReactivatePostCameraMove(bool refreshScreenDoNotResetScrollbars) { }
  public virtual void OnDeactivate() { }
  public virtual void OnDeactivatePostCameraMove() { }
  
  public UIButton[] ButtonsToDisableInPreviewCopy;
  
  /// <summary>
  /// The base version accepts any field values and returns true; nothing in this class calls it.
  /// </summary>
  protected virtual bool CheckForPublicFieldsValidity() { return true; }
  
  /// <summary>
  /// The guard stops Start from repeating an Initialize that already completed, for example when
  /// setup code called it before the first frame.
  /// </summary>
  public virtual void Start() { if (!_initializeFunctionHasExecuted) { Initialize(); } }
  
  /// <summary>
  /// Needs a GameObject named "CommonObjectsHub" that carries a CommonObjectsHub component;
  /// otherwise GameObject.Find returns null and the GetComponent call throws.
  /// </summary>
  public virtual void Initialize() { //Can be called manually in the init functions that run prior to Start being called (after all objects have been created in memory).
    CommonObjectsHub commonObjectsHub = GameObject.Find("CommonObjectsHub").GetComponent<CommonObjectsHub>();
    _gameWorldScriptRef = commonObjectsHub.GameWorldScriptRef;
    _sceneOrchestratorScriptRef = commonObjectsHub.SceneOrchestratorScriptRef;
    _gamePlayerScriptRef = commonObjectsHub.GamePlayerScriptRef;
    _assetsProviderScriptRef = commonObjectsHub.AssetsProviderScriptRef;
    _generalInputManager = commonObjectsHub.GeneralInputManagerScriptRef;
    _msnAnimsBundlesLocalizer = commonObjectsHub.MsnAnimsBundlesLocalizerScriptRef;
    _pbemManager = commonObjectsHub.PBEMManagerScriptRef;
    // Unlike the other references, this one comes from this same GameObject; if it is missing, the
    // camera, the music manager, object deactivation and the fillers are all skipped.
    _UIComponentsTextScriptsManagerScriptRef = GetComponent<UIComponentsTextScriptsManager>();
    if (_UIComponentsTextScriptsManagerScriptRef == null) { Debug.LogError("UIComponentsTextScriptsManager script not found!"); return; }
    _UIRootCamera = commonObjectsHub.UIRootCamera;
    _ambientMusicManagerScriptRef = commonObjectsHub.AmbientMusicManagerScriptRef;

    // A null array or a null entry here throws before the filler setup and the completion flag are
    // reached.
    foreach (GameObject gameObjToDeactivate in ObjectsToDeactivateOnStart) {
      gameObjToDeactivate.SetActive(false);
    }
    
    //if running a widescreen resolution, initialize widescreen filler textures.
    if (AssetsProviderScriptRef.RunningWidescreenResolution()) {
      // Must stay after the reference assignments above, because the filler request reads the
      // assets provider, the player and the game world.
      AssignWidescreenFillersUITextures();
    } else{
      DisableWidescreenFillerUITextures();
    }

    // Set last, so the flag means every step above has run.
    _initializeFunctionHasExecuted = true;
  }
  
  #region Widescreen Filler UITexture Functions
  
  /// <summary>
  /// Sends two separate requests with the same arguments, one per side. Each callback casts the
  /// returned object to Texture and assigns it whenever the provider invokes it, so the textures
  /// may arrive after Initialize returns.
  /// </summary>
  protected virtual void AssignWidescreenFillersUITextures() {
    if (WidescreenFillerUITextureLeftSide != null && WidescreenFillerUITextureRightSide != null) {
      AssetsProviderScriptRef.GetFillerPanelTexture(FillerTextureType, GamePlayerScriptRef.Player.SpaceAgency, GameWorldScriptRef.spmRandom, (UnityEngine.Object value) => {
        WidescreenFillerUITextureLeftSide.mainTexture = (Texture)value;
      });
      AssetsProviderScriptRef.GetFillerPanelTexture(FillerTextureType, GamePlayerScriptRef.Player.SpaceAgency, GameWorldScriptRef.spmRandom, (UnityEngine.Object value) => {
        WidescreenFillerUITextureRightSide.mainTexture = (Texture)value;
      });
    }
  }
  
  /// <summary>
  /// Each side is checked on its own, so one missing filler does not stop the other from being
  /// hidden.
  /// </summary>
  protected void DisableWidescreenFillerUITextures() {
    if (WidescreenFillerUITextureLeftSide != null && WidescreenFillerUITextureLeftSide.gameObject != null) {
      WidescreenFillerUITextureLeftSide.gameObject.SetActive(false);
    }
    if (WidescreenFillerUITextureRightSide != null && WidescreenFillerUITextureRightSide.gameObject != null) {
      WidescreenFillerUITextureRightSide.gameObject.SetActive(false);
    }
  }
  
  #endregion
  
  /// <summary>
  /// Only records the request; the next Update performs a single refresh and clears it, so several
  /// calls in one frame cost one refresh.
  /// </summary>
  public void RefreshUIPanels(bool flag) { _refreshUIPanels = flag; }
  
  /// <summary>
  /// Refreshes immediately; use this instead of the flag when the panels must be current before the
  /// next Update.
  /// </summary>
  public void RefreshAllUIPanels() { foreach (UIPanel uiPanel in UIPanelsToRefresh) { uiPanel.Refresh(); } }
  
  #region Used for UIPanels that need to call UI tweeners when the Overlay is Added and Removed.
  
  private bool _refreshUIPanels;
  
  /// <summary>
  /// Starts false, so a first call with false plays nothing; only after a forward play does a false
  /// call reverse the tweeners.
  /// </summary>
  private bool _lastUITweenerPlayForward;
  
  /// <summary>
  /// Plays only when the direction changes. For example, calls with true, true, false play forward
  /// once, skip the second call, then play reversed. An empty array plays nothing and leaves the
  /// remembered direction unchanged.
  /// </summary>
  public void PlayUITweenersOnOverlayAddRemove(bool forward) {
    if (_lastUITweenerPlayForward != forward && UITweenersToPlayOnOverlayAddRemove.Length > 0) {
      foreach (UITweener uiTweener in UITweenersToPlayOnOverlayAddRemove) { uiTweener.Play(forward); }
      _lastUITweenerPlayForward = forward;
    }
  }
  #endregion
  
  /// <summary>
  /// Never set in this class; UIScreenOrOverlayWithStats reads it to choose between initializing
  /// graphs and showing them.
  /// </summary>
  protected bool _firstUpdateHasRan;
  
  protected float _firstUpdateRanTime;

  /// <summary>
  /// Subclasses overriding this must call base.Update, or RefreshUIPanels requests are never
  /// served.
  /// </summary>
  protected virtual void Update()
  {
    if (_refreshUIPanels) {
      RefreshAllUIPanels();
    }
    // Cleared every frame, whether or not a refresh happened.
    _refreshUIPanels = false;
  }
  
  #region Refresh Screen Functions
  
  /// <summary>
  /// Public entry points for outside code to reach the protected virtual refresh methods. In the
  /// base class both variants only call the empty RefreshInGameBaseScreenNameAndVisibility, so any
  /// difference between them comes from subclasses.
  /// </summary>
  public void ForceRefreshScreen() { RefreshScreen(); }
  
  protected virtual void RefreshScreen() { RefreshInGameBaseScreenNameAndVisibility(); }
  
  public void ForceRefreshScreenDoNotResetScrollbars() { RefreshScreenDoNotResetScrollbars(); }
  
  protected virtual void RefreshScreenDoNotResetScrollbars() { RefreshInGameBaseScreenNameAndVisibility(); }
  
  protected virtual void RefreshInGameBaseScreenNameAndVisibility() { }
  
  #endregion
  
  #region Populate Grid or Table Functions
  
  /// <summary>
  /// Children are gathered into a list before any is destroyed, because DestroyImmediate removes a
  /// child from the transform at once, and destroying by index would skip every other child.
  /// </summary>
  protected void ClearTableOrGrid(GameObject table) {
    List<GameObject> childGameObjects = new List<GameObject>();
    for (int i = 0; i < table.transform.childCount; i++) { childGameObjects.Add(table.transform.GetChild(i).gameObject); }
    childGameObjects.ForEach((GameObject child) => { GameObject.DestroyImmediate(child); });
    table.transform.DetachChildren();
  }
  
  /// <summary>
  /// Resources.Load returns null for an unknown path, which the overload below logs as an error and
  /// answers with null.
  /// </summary>
  protected GameObject InstantiateAndParentGameObject(string resourceToInstantiate, Transform parentTransform, int moveInstantiatedObjectToLayer = -1) {
    return InstantiateAndParentGameObject(Resources.Load(resourceToInstantiate) as GameObject, parentTransform, moveInstantiatedObjectToLayer);
  }
  
  /// <summary>
  /// A layer of -1 leaves the prefab's layer unchanged. After parenting, the local position is
  /// copied from the prefab so the instance sits at the prefab's offset under the new parent, and
  /// the scale is reset to 1.
  /// </summary>
  protected GameObject InstantiateAndParentGameObject(GameObject prefabToInstantiate, Transform parentTransform, int moveInstantiatedObjectToLayer = -1) {
    if (prefabToInstantiate != null) {
      GameObject instantiatedObject = Instantiate(prefabToInstantiate) as GameObject;
      if (moveInstantiatedObjectToLayer != -1) { NGUITools.SetLayer(instantiatedObject, moveInstantiatedObjectToLayer); }
      instantiatedObject.transform.parent = parentTransform;
      Vector3 pLPos = prefabToInstantiate.transform.localPosition;
      instantiatedObject.transform.localPosition = new Vector3(pLPos.x, pLPos.y, pLPos.z);
      instantiatedObject.transform.localScale = new Vector3(1f, 1f, 1f);
      return instantiatedObject;
    } else { Debug.LogError("Attempting to instantiate a null object."); return null; }
  }
  
  /// <summary>
  /// The prefab's UILabel text must hold an integer, which int.Parse turns into the item's size in
  /// grid spaces; non-numeric text throws. For example, text "2" gives a local scale of (2, 2, 1),
  /// and then the label shows gridItemUILabelText.
  /// </summary>
  protected void InstantiateAndInitializeGridItem(GameObject gridItemPrefab, string gridItemName, string gridItemUILabelText, GameObject parentTable) {
    GameObject instantiatedGridItem = Instantiate(gridItemPrefab) as GameObject;
    instantiatedGridItem.name = gridItemName;
    int gridItemSizeInGridSpaces = int.Parse(instantiatedGridItem.GetComponent<UILabel>().text); //text of prefab in editor is used just to store this value in scene.
    instantiatedGridItem.GetComponent<UILabel>().text = gridItemUILabelText;
    instantiatedGridItem.transform.parent = parentTable.transform;
    instantiatedGridItem.transform.localScale = new Vector3(gridItemSizeInGridSpaces, gridItemSizeInGridSpaces, 1);
    Vector3 originalPosition = new Vector3(instantiatedGridItem.transform.localPosition.x, instantiatedGridItem.transform.localPosition.y, instantiatedGridItem.transform.localPosition.z);
    // The local z changes when the item is parented, so it is zeroed after parenting.
    instantiatedGridItem.transform.localPosition = new Vector3(originalPosition.x, originalPosition.y, 0); //Setting Z back to 0 after attaching to PanelContainer.
  }
  #endregion
  
  #region Mission Component Used by Program Functions
  
  /// <summary>
  /// Uses the mission component's name both as the object name and as the label text, one grid item
  /// per required component ID.
  /// </summary>
  protected void InsertMissionComponentsUsedByProgramInTable(string pgmCtgID, string pgmID, GameObject gridItemPrefab, GameObject missionComponentsUsedTable) {
    ProgramsManager pm = _gameWorldScriptRef.ProgramsManagerRef; MissionComponentsManager mcm = _gameWorldScriptRef.MissionComponentsManagerRef;
    ClearTableOrGrid(missionComponentsUsedTable);
    // Requested both after clearing and after filling; the flag asks UITable to lay out its
    // children on its next update.
    missionComponentsUsedTable.GetComponent<UITable>().repositionNow = true;
    List<string> programRequiredMissionComponentsIDs = pm.GetProgramReqMissionComponentsIDs(pgmCtgID, pgmID);
    foreach (string missionComponentID in programRequiredMissionComponentsIDs) {
      InstantiateAndInitializeGridItem(gridItemPrefab, mcm.GetMissionComponentName(missionComponentID), mcm.GetMissionComponentName(missionComponentID), missionComponentsUsedTable);
    }
    missionComponentsUsedTable.GetComponent<UITable>().repositionNow = true;
  }
  
  /// <summary>
  /// Rebuilds exactly four slots, numbered 0 to 3, from the player's stored assignments. Each slot
  /// is named by its index, so later lookups by slot number find it. If the mission component is
  /// null, the grid is left cleared.
  /// </summary>
  protected void UpdateRDAssignmentsGrid(GameObject rdAssignmentsGrid, string missionComponentID, GameObject setEmployeeEntryEmptyPrefab, GameObject setEmployeeEntryNonEmptyPrefab, AssignmentSlotsOverlay assignmentsSlotsOverlay) {
    ClearTableOrGrid(rdAssignmentsGrid);
    MissionComponent missionComponent = GamePlayerScriptRef.Player.GetMissionComponent(missionComponentID);
    if (missionComponent != null) { //This should never be null when function is called.
      rdAssignmentsGrid.GetComponent<UIGrid>().Reposition();
      for (int i = 0; i < 4; ++i) {
        int setEmployeeID = missionComponent.GetAssignedSETEmployeeID(i);
        // For an empty slot (ID -1) the lookup result goes unused; only the non-empty branch reads
        // setEmployee.
        SETEmployee setEmployee = GamePlayerScriptRef.Player.GetActiveEmployee(PersonnelManager.EmployeeTypeT.SET, setEmployeeID) as SETEmployee;
        //InitializeSETSlotOrEntry. -1 signifies that no SET employees are assigned to this slot.
        GameObject instantiatedSETSlotOrEntry = InstantiateAndPositionGridEntry((setEmployeeID == -1) ? setEmployeeEntryEmptyPrefab : setEmployeeEntryNonEmptyPrefab, rdAssignmentsGrid);
        instantiatedSETSlotOrEntry.AddComponent<UIDragScrollView>();
        instantiatedSETSlotOrEntry.name = i.ToString();
        // Initialize runs before SetValues on every slot built in this class.
        instantiatedSETSlotOrEntry.GetComponent<HQRDMsnCmpsSETSlot>().Initialize();
        if (setEmployeeID != -1) {
          instantiatedSETSlotOrEntry.GetComponent<HQRDMsnCmpsSETSlot>().SetValues(i, (setEmployeeID == -1), setEmployeeID, setEmployee.GlobalID, setEmployee.Name, setEmployee.GetSkillCompetency((int) missionComponent.AssociatedSETSkill), missionComponentID, (int) missionComponent.AssociatedSETSkill, assignmentsSlotsOverlay, setEmployee, PersonnelManager.EmployeeTypeT.SET);
        } else {
          // Empty slots get placeholder values: IDs of -1, the name "?" and a competency of -1.
          instantiatedSETSlotOrEntry.GetComponent<HQRDMsnCmpsSETSlot>().SetValues(i, (setEmployeeID == -1), -1, -1, "?", -1f, missionComponentID, (int) missionComponent.AssociatedSETSkill, assignmentsSlotsOverlay, null, PersonnelManager.EmployeeTypeT.SET);
        }
      }
      rdAssignmentsGrid.GetComponent<UIGrid>().Reposition();
    }
  }
  
  /// <summary>
  /// Rejects IDs of 0 or below. It frees any previous occupant of the slot, swaps in a new entry,
  /// records the assignment as ASSIGNED_TO_RD_ONE_TURN, and finally rebuilds all four slots through
  /// UpdateRDAssignmentsGrid, so the grid that stays on screen reflects the player's stored data.
  /// </summary>
  protected void AssignEmployeeToSlotInner(int slotID, int setEmployeeID, GameObject rdAssignmentsGrid, string missionComponentID, GameObject setEmployeeEntryEmptyPrefab, GameObject setEmployeeEntryNonEmptyPrefab, AssignmentSlotsOverlay assignmentsSlotsOverlay, bool attachUIDragScrollView) {
    if (setEmployeeID <= 0) { Debug.LogError("Invalid state. SET employee ID is: " + setEmployeeID); return; }
    // The slot must already exist under its index name; a missing slot makes child null, and the
    // next line throws.
    Transform child = rdAssignmentsGrid.transform.FindChild(slotID.ToString());
    int setEmployeeIDPreviouslyAssigned = child.GetComponent<HQRDMsnCmpsSETSlot>().SETEmployeeID;
    //If a SET was already assigned to this slot make sure that he is freed up for reassignment once his slot is reassigned.
    if (setEmployeeIDPreviouslyAssigned != -1) { SetSETEmployeeAvailable(setEmployeeIDPreviouslyAssigned, missionComponentID); }
    //Remove child.
    GameObject.DestroyImmediate(child.gameObject);
    //Add child.
    GameObject instantiatedSETSlotOrEntry = InstantiateAndPositionGridEntry(((setEmployeeID == -1) ? setEmployeeEntryEmptyPrefab : setEmployeeEntryNonEmptyPrefab), rdAssignmentsGrid);
    instantiatedSETSlotOrEntry.name = slotID.ToString();
    if (attachUIDragScrollView) { instantiatedSETSlotOrEntry.AddComponent<UIDragScrollView>(); }
    
    MissionComponent missionComponent = GamePlayerScriptRef.Player.GetMissionComponent(missionComponentID);
    SETEmployee setEmployee = GamePlayerScriptRef.Player.GetActiveEmployee(PersonnelManager.EmployeeTypeT.SET, setEmployeeID) as SETEmployee;
    instantiatedSETSlotOrEntry.GetComponent<HQRDMsnCmpsSETSlot>().Initialize();
    instantiatedSETSlotOrEntry.GetComponent<HQRDMsnCmpsSETSlot>().SetValues(slotID, (setEmployeeID == -1), setEmployeeID, setEmployee.GlobalID, setEmployee.Name, setEmployee.GetSkillCompetency((int) missionComponent.AssociatedSETSkill), missionComponentID, (int) missionComponent.AssociatedSETSkill, assignmentsSlotsOverlay, setEmployee, PersonnelManager.EmployeeTypeT.SET);
    // Recorded after the visual slot is built, and before the full rebuild, which reads the
    // updated assignment back.
    SetSETEmployeeAssigned(setEmployee, missionComponentID, slotID, SETEmployee.SETEmployeeStateT.ASSIGNED_TO_RD_ONE_TURN);
    rdAssignmentsGrid.GetComponent<UIGrid>().Reposition();
    UpdateRDAssignmentsGrid(rdAssignmentsGrid, missionComponentID, setEmployeeEntryEmptyPrefab, setEmployeeEntryNonEmptyPrefab, assignmentsSlotsOverlay);
  }
  
  /// <summary>
  /// Replaces the slot with an empty entry (name "?", competency 0) and then frees the employee.
  /// Unlike the assign path, it only repositions the grid and does not rebuild it from stored data.
  /// </summary>
  public void RemoveEmployeeFromSlotInner(int slotID, int setEmployeeID, GameObject rdAssignmentsGrid, string missionComponentID, GameObject setEmployeeEntryEmptyPrefab, GameObject setEmployeeEntryNonEmptyPrefab, AssignmentSlotsOverlay assignmentsSlotsOverlay) {
    if (setEmployeeID <= 0) { Debug.LogError("Invalid state. SET employee ID is: " + setEmployeeID); return; }
    Transform child = rdAssignmentsGrid.transform.FindChild(slotID.ToString()); //Using setEmployeeID would result in issues.
    //Remove child.
    GameObject.DestroyImmediate(child.gameObject);
    //Add child.
    GameObject instantiatedSETSlotOrEntry = InstantiateAndPositionGridEntry(setEmployeeEntryEmptyPrefab, rdAssignmentsGrid);
    instantiatedSETSlotOrEntry.name = slotID.ToString();
    instantiatedSETSlotOrEntry.GetComponent<HQRDMsnCmpsSETSlot>().Initialize();
    instantiatedSETSlotOrEntry.GetComponent<HQRDMsnCmpsSETSlot>().SetValues(slotID, (setEmployeeID == -1), -1, -1, "?", 0f, missionComponentID, (int) GamePlayerScriptRef.Player.GetMissionComponent(missionComponentID).AssociatedSETSkill, assignmentsSlotsOverlay, null, PersonnelManager.EmployeeTypeT.SET);
    SetSETEmployeeAvailable(setEmployeeID, missionComponentID);
    rdAssignmentsGrid.GetComponent<UIGrid>().Reposition();
  }
  
  /// <summary>
  /// If the employee already holds an R&amp;D assignment of either kind, he is first freed from
  /// that mission component, so he ends up in only the slot given here.
  /// </summary>
  private void SetSETEmployeeAssigned(SETEmployee SETEmployee, string msnCmpID, int slotID, SETEmployee.SETEmployeeStateT state) {
    Player player = GamePlayerScriptRef.Player;
    int setEmployeeID = SETEmployee.ID;
    if (SETEmployee.State == global::SETEmployee.SETEmployeeStateT.ASSIGNED_TO_RD_INDEFINITE || SETEmployee.State == global::SETEmployee.SETEmployeeStateT.ASSIGNED_TO_RD_ONE_TURN) { SetSETEmployeeAvailable(setEmployeeID, SETEmployee.MissionComponentIDAssignedTo); }
    Debug.Log("Setting SET employee " + setEmployeeID + " to " + state);
    player.SetSETEmployeeAssigned(setEmployeeID, state, slotID, msnCmpID);
    player.SetSETEmployeeToMsnCmp(msnCmpID, slotID, setEmployeeID);
  }
  
  /// <summary>
  /// Takes the ID off the mission component first, then marks the employee available in personnel.
  /// </summary>
  private void SetSETEmployeeAvailable(int SETEmployeeID, string msnCmpID) {
    Player player = GamePlayerScriptRef.Player;
    Debug.Log("Setting SET employee " + SETEmployeeID + " to available.");
    player.RemoveSETEmployeeIDAssignmentFromMsnCmp(msnCmpID, SETEmployeeID);
    player.SetEmployeeAvailable(PersonnelManager.EmployeeTypeT.SET, SETEmployeeID);
  }
  #endregion

  /// <summary>
  /// Places the bar at the node's origin with unit scale and applies the hide flags before
  /// SetValues passes the current selection.
  /// </summary>
  protected void InstantiateAndPositionNavigationBar(GameObject navigationBarPrefab, GameObject navigationBarNode, bool hideSolarSystemButton, bool hidePgmCtgsButton, bool hidePgmsButton, bool hideMsnCnfgsButton, SolarSystemElementsKindT selectedSolarSystemElementKind, string selectedPgmCtgID, string selectedPgmID, int selectedMsnCnfgID) {
    GameObject navigationBarInstance = Instantiate(navigationBarPrefab) as GameObject;
    navigationBarInstance.transform.parent = navigationBarNode.transform;
    navigationBarInstance.transform.localPosition = new Vector3(0,0,0);
    navigationBarInstance.transform.localScale = new Vector3(1,1,1);
    HQNavBar hqNavBarScript = navigationBarInstance.GetComponent<HQNavBar>();
    if (hideSolarSystemButton) { hqNavBarScript.HideSolarSystemButton(); }
    if (hidePgmCtgsButton) { hqNavBarScript.HidePgmCtgsButton(); }
    if (hidePgmsButton) { hqNavBarScript.HidePgmsButton(); }
    if (hideMsnCnfgsButton) { hqNavBarScript.HideMsnCnfgsButton(); }
    hqNavBarScript.SetValues(selectedSolarSystemElementKind, selectedPgmCtgID, selectedPgmID, selectedMsnCnfgID);
  }
  
  /// <summary>
  /// The scale is saved and restored because assigning transform.parent keeps the world scale and
  /// so changes the local scale. The prefab must carry a UIDragScrollView, which is pointed at
  /// panelContainer so dragging the entry scrolls the panel.
  /// </summary>
  protected GameObject InstantiateAndPositionThumbnailEntry(GameObject thumbnailEntryPrefab, UIGrid parentGrid, UIScrollView panelContainer) {
    GameObject thumbnailEntryInstance = Instantiate(thumbnailEntryPrefab) as GameObject;
    Vector3 originalLocalScale = new Vector3(thumbnailEntryInstance.transform.localScale.x, thumbnailEntryInstance.transform.localScale.y, thumbnailEntryInstance.transform.localScale.z);
    thumbnailEntryInstance.transform.parent = parentGrid.transform;
    thumbnailEntryInstance.transform.localScale = new Vector3(originalLocalScale.x, originalLocalScale.y, originalLocalScale.z);
    thumbnailEntryInstance.transform.localPosition = new Vector3(thumbnailEntryInstance.transform.localPosition.x, thumbnailEntryInstance.transform.localPosition.y, -15);
    thumbnailEntryInstance.GetComponent<UIDragScrollView>().scrollView = panelContainer;
    return thumbnailEntryInstance;
  }
  
  /// <summary>
  /// Same as the thumbnail version, but with z set to 0 and no scroll-view hookup.
  /// </summary>
  protected GameObject InstantiateAndPositionGridEntry(GameObject entryPrefab, GameObject parentGrid) {
    GameObject entryInstance = Instantiate(entryPrefab) as GameObject;
    Vector3 originalLocalScale = new Vector3(entryInstance.transform.localScale.x, entryInstance.transform.localScale.y, entryInstance.transform.localScale.z);
    entryInstance.transform.parent = parentGrid.transform;
    entryInstance.transform.localScale = new Vector3(originalLocalScale.x, originalLocalScale.y, originalLocalScale.z);
    entryInstance.transform.localPosition = new Vector3(entryInstance.transform.localPosition.x, entryInstance.transform.localPosition.y, 0);
    return entryInstance;
  }
  
  /// <summary>
  /// Returns null after logging when nothing of type Texture exists at the path.
  /// </summary>
  protected Texture LoadTextureFromResources(string texturePath) {
    Texture textureToAssign = Resources.Load(texturePath) as Texture;
    if (textureToAssign == null) { Debug.LogError("Cannot load resource texture at " + texturePath); }
    return textureToAssign;
  }
  
  /// <summary>
  /// Checks run in order: basic training, advanced training, assigned by type, astronaut rest
  /// season, then empty. When an assigned employee's type matches none of the three branches, or
  /// the type-specific helper finds no assignment, result is never called.
  /// </summary>
  protected void GetAssignedElementImage(Employee employee, PersonnelManager.EmployeeTypeT employeeType, Action<UnityEngine.Object> result) { //Kind is used to determine which icon to show (SET status - SET status and MSN status - Astronaut status).
    if (employee.IsInBasicTraining()) { //Same icon and background for all employee types.
      AssetsProviderScriptRef.GetEmployeeAssignmentInBasicTrainingTexture(result);
    } else if (employee.IsInAdvancedOrPermanentAdvancedTraining()) { //Same icon and background for all employee types.
      AssetsProviderScriptRef.GetEmployeeAssignmentInAdvancedTrainingTexture(result, employee, employeeType);
    } else  if (employee.IsAssigned()) {
      if (employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS) {
        GetAssignedElementImageAstronauts(employee as AstronautEmployee, result);
      } else if (employeeType == PersonnelManager.EmployeeTypeT.MISSIONCONTROL) {
        GetAssignedElementImageMissionControl(employee as MissionControlEmployee, result);
      } else if (employeeType == PersonnelManager.EmployeeTypeT.SET) {
        GetAssignedElementImageSET(employee as SETEmployee, result);
      }
    } else if ((employeeType == PersonnelManager.EmployeeTypeT.ASTRONAUTS) && (employee as AstronautEmployee).IsInRestSeason()) {
      AssetsProviderScriptRef.GetEmployeeAssignmentInRestSeasonTexture(result);
    } else { //If not assigned nor in rest season.
      AssetsProviderScriptRef.GetEmployeeAssignmentEmptyTexture(result);
    }
  }
  
  /// <summary>
  /// A MissionIDAssignedTo of -1 means no mission, and no texture is requested. Astronauts look up
  /// non-cancelled scheduled missions, while mission control looks up scheduled or in-progress
  /// ones.
  /// </summary>
  private void GetAssignedElementImageAstronauts(AstronautEmployee employee, Action<UnityEngine.Object> result) {
    if (employee.MissionIDAssignedTo != -1) {
      ScheduledMissionBase sm = GamePlayerScriptRef.Player.GetNonCancelledScheduledMission(employee.MissionIDAssignedTo);
      AssetsProviderScriptRef.GetMissionConfigurationTexture(sm.PgmCtgID, sm.PgmID, sm.MsnCnfgID, result);
    }
  }
  
  private void GetAssignedElementImageMissionControl(MissionControlEmployee employee, Action<UnityEngine.Object> result) {
    if (employee.MissionIDAssignedTo != -1) {
      ScheduledMissionBase sm = GamePlayerScriptRef.Player.GetScheduledOrInProgressMission(employee.MissionIDAssignedTo);
      AssetsProviderScriptRef.GetMissionConfigurationTexture(sm.PgmCtgID, sm.PgmID, sm.MsnCnfgID, result);
    }
  }
  
  /// <summary>
  /// An empty component ID means no assignment, and result is not called.
  /// </summary>
  private void GetAssignedElementImageSET(SETEmployee employee, Action<UnityEngine.Object> result) {
    if (!employee.MissionComponentIDAssignedTo.Equals(string.Empty)) {
      AssetsProviderScriptRef.GetMissionComponentTexture(employee.MissionComponentIDAssignedTo, result);
    }
  }
}
