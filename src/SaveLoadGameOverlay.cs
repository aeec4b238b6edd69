/*
 * Builds the save or load screen as rows of slot widgets, one per manual save slot or autosave
 * file in the game world's save folder. SetValues must run before Initialize, which picks the
 * layout from the stored overlay type and hands the stored references to every slot. Old autosave
 * and stats files can also be pruned, after which the load rows are rebuilt.
 */
using UnityEngine;
using System;
using System.IO;

public class SaveLoadGameOverlay : UIScreenOrOverlay
{
    public enum OverlayType { LoadGame, SaveGame }

    public UILabel ClearAutosaveFilesButtonLabel;
    public UILabel BackButtonLabel;

    public GameObject SaveLoadGameSlotPrefab;

    public GameObject SlotsUpperRow;
    public UIGrid SlotsUpperRowGrid;

    public GameObject SlotsMiddleRow;
    public UIGrid SlotsMiddleRowGrid;

    public GameObject SlotsLowerRow;
    public UIGrid SlotsLowerRowGrid;

    public Transform RadioButtonRoot;

    private OverlayType _overlayType;

    private WorldMapBaseScreenGameLogic _worldMapBaseScreenGameLogic;
    private GameWorld _gameWorld;

    public void SetValues(OverlayType overlayType,
                          WorldMapBaseScreenGameLogic worldMapBaseScreenGameLogic,
                          GameWorld gameWorld)
    {
        _overlayType = overlayType;
        _worldMapBaseScreenGameLogic = worldMapBaseScreenGameLogic;
        _gameWorld = gameWorld;
    }

    public override void Initialize()
    {
        base.Initialize();
        if (ClearAutosaveFilesButtonLabel != null) ClearAutosaveFilesButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("CLEAR_AUTOSAVE_FILES");
        if (BackButtonLabel != null) BackButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("BACK");
        if (_overlayType == OverlayType.SaveGame)
        {
            PopulateSaveGameSlots();
        }
        else if (_overlayType == OverlayType.LoadGame)
        {
            PopulateLoadGameSlots();
        }
    }

    /// <summary>
    /// Prunes autosave XML files and AllSaveStats CSV files separately, keeping five of each, then
    /// rebuilds the load rows.
    /// </summary>
    public void DeleteAllAutoSaveFilesExceptLastFiveAndRefreshList()
    {
        DeleteFilesInner("AutoSave-*.xml");
        DeleteFilesInner("AllSaveStats-*.csv");
        PopulateLoadGameSlots();
    }

    private void DeleteFilesInner(string filesSearchFilter)
    {
        string[] filePaths = Directory.GetFiles(_gameWorld.GetSaveSlotFolder(), filesSearchFilter);
        // The files kept are the last five in sorted name order; for example, with 8 matches,
        // indexes 0 to 2 are deleted and 3 to 7 stay.
        Array.Sort(filePaths);
        var totalAutoSaveFiles = filePaths != null ? filePaths.Length : 0;

        // Delete all autosave files, except the last 5
        if (totalAutoSaveFiles > 5)
        {
            for (int i = 0; i < (totalAutoSaveFiles - 5); i++)
            {
                File.Delete(filePaths[i]);
            }
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Save mode fills manual slots 0 to 4 and 5 to 9 in the upper and lower rows and leaves the
    /// middle row unfilled.
    /// </summary>
    private void PopulateSaveGameSlots()
    {
        PopulateSaveLoadGameSlotsInner(0, 4, SlotsUpperRow.transform, SlotsUpperRowGrid);
        PopulateSaveLoadGameSlotsInner(5, 9, SlotsLowerRow.transform, SlotsLowerRowGrid);
    }

    /// <summary>
    /// Load mode puts manual slots 0 to 9 in the upper and middle rows and up to five autosaves in
    /// the lower row, where 0 to 4 only bounds the count.
    /// </summary>
    private void PopulateLoadGameSlots()
    {
        PopulateSaveLoadGameSlotsInner(0, 4, SlotsUpperRow.transform, SlotsUpperRowGrid);
        PopulateSaveLoadGameSlotsInner(5, 9, SlotsMiddleRow.transform, SlotsMiddleRowGrid);
        PopulateSaveLoadGameSlotsInner(0, 4, SlotsLowerRow.transform, SlotsLowerRowGrid, true);
    }

    /// <summary>
    /// The grid is cleared and repositioned before slots are added and repositioned again
    /// afterwards, so each call rebuilds its row.
    /// </summary>
    private void PopulateSaveLoadGameSlotsInner(int initialSlot, int endSlot, Transform slotsTransform, UIGrid slotsGrid, bool areAutosaveLoadSlots = false)
    {
        ClearTableOrGrid(slotsGrid.gameObject);
        slotsGrid.Reposition();

        string[] filePaths = null;
        // The range is inclusive, so slots 0 to 4 give totalChecks 5.
        var totalChecks = (endSlot - initialSlot) + 1;

        if (areAutosaveLoadSlots)
        {
            filePaths = Directory.GetFiles(_gameWorld.GetSaveSlotFolder(), "AutoSave-*.xml");
            Array.Sort(filePaths);
            var totalAutoSaveFiles = filePaths != null ? filePaths.Length : 0;
            // Do we have less autoSaveFiles than just checks beng made?
            if (totalAutoSaveFiles < totalChecks)
            {
                // The row shrinks to the number of files: 3 autosaves with initialSlot 0 give
                // endSlot 2 and totalChecks 3, and 0 files give endSlot -1, so no slot is added.
                endSlot = initialSlot + totalAutoSaveFiles - 1;
                totalChecks = totalAutoSaveFiles;
            }
        }

        for (int i = initialSlot; i <= endSlot; i++)
        {
            GameObject downloadedMissionObject = InstantiateAndParentGameObject(SaveLoadGameSlotPrefab, slotsTransform);
            downloadedMissionObject.name = i.ToString();
            if (areAutosaveLoadSlots)
            {
                // The order counts down and relies on initialSlot being 0: with 3 files, i = 0, 1,
                // 2 gives orders 3, 2, 1, and the slot reads allAutoSaveFiles[Length - order],
                // that is, indexes 0, 1, 2.
                downloadedMissionObject.GetComponent<SaveLoadGameSlot>().InitializeFromAutoSaveFile((totalChecks - i), RadioButtonRoot, _overlayType, _worldMapBaseScreenGameLogic, _gameWorld, filePaths);
            }
            else
            {
                downloadedMissionObject.GetComponent<SaveLoadGameSlot>().InitializeFromSaveSlotFile(i, RadioButtonRoot, _overlayType, _worldMapBaseScreenGameLogic, _gameWorld);
            }
        }
        slotsGrid.Reposition();
    }
}
