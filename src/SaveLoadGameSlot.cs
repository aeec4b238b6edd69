/*
 * Shows one manual save slot or autosave file on the save/load screen and toggles the load, save
 * and delete buttons that act on it. Both initializers first store the overlay type and world
 * references, then either read the file's SaveSlot attributes into the labels or switch the slot
 * to its empty look. OnChange reacts to the checkbox: in load mode only slots in use can show the
 * load button, while in save mode any slot can show the save button.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;

public class SaveLoadGameSlot : MonoBehaviour
{
    public UIToggle Checkbox;
    public UILabel CheckBoxLabel;

    public UILabel TimeSavedValueLabel;
    public UILabel DateSavedValueLabel;
    public UILabel GameModeLabel;
    public UILabel GameModeValueLabel;
    public UILabel GameDateLabel;
    public UILabel GameDateValueLabel;
    public UILabel PrestigeLabel;
    public UILabel PrestigeValueLabel;
    public UILabel FundsLabel;
    public UILabel FundsValueLabel;
    public UILabel SlotAvailableLabel;

    public GameObject LoadButton;
    public GameObject SaveButton;
    public GameObject DeleteButton;

    [HideInInspector]
    public int SlotNumber;
    [HideInInspector]
    public bool SlotIsInUse;

    private SaveLoadGameOverlay.OverlayType _overlayType;

    private WorldMapBaseScreenGameLogic _worldMapBaseScreenGameLogic;
    private GameWorld _gameWorld;

    private string _filePath;

    #region properties
    public WorldMapBaseScreenGameLogic WorldMapBaseScreenGameLogicScriptRef { get { return _worldMapBaseScreenGameLogic; } }
    public string FilePath { get { return _filePath; } }

    #endregion

    public void InitializeFromSaveSlotFile(int slotNumber,
                                           Transform radioButtonRoot,
                                           SaveLoadGameOverlay.OverlayType overlayType,
                                           WorldMapBaseScreenGameLogic worldMapBaseScreenGameLogic,
                                           GameWorld gameWorld)
    {
        SlotNumber = slotNumber;
        // Only manual slot 0 starts checked; autosave slots never do.
        Checkbox.startsActive = (slotNumber == 0) ? true : false;
        // This must run before FileExists or FileDoesNotExist, because FileDoesNotExist reads
        // _gameWorld.
        InitializeFromSlotCommon (radioButtonRoot, overlayType, worldMapBaseScreenGameLogic, gameWorld);
        string path = gameWorld.GetSaveSlotPath(slotNumber);
        Debug.Log("Looking for " + path);
        var exists = true;
        if (File.Exists(path))
        {
            // The label shows slotNumber + 1, so slot 0 appears as Slot 1; a file that fails to
            // parse also ends in the empty look.
            exists = FileExists(path, (slotNumber + 1));
        }
        else
        {
            exists = false;
        }

        if (!exists)
        {
            FileDoesNotExist();
        }
    }

    public void InitializeFromAutoSaveFile(int autoSaveFileOrder,
                                           Transform radioButtonRoot,
                                           SaveLoadGameOverlay.OverlayType overlayType,
                                           WorldMapBaseScreenGameLogic worldMapBaseScreenGameLogic,
                                           GameWorld gameWorld,
                                           string[] allAutoSaveFiles)
    {
        Checkbox.startsActive = false;
        InitializeFromSlotCommon(radioButtonRoot, overlayType, worldMapBaseScreenGameLogic, gameWorld);
        // The order counts back from the end of the sorted list: order 1 is the last file and
        // order Length is the first, while 0 or anything above Length falls outside the array.
        string windowsPath = allAutoSaveFiles[allAutoSaveFiles.Length - autoSaveFileOrder];
        {
            if (File.Exists(windowsPath))
                if (!FileExists(windowsPath, autoSaveFileOrder, true)) FileDoesNotExist();
         }
    }

    private void InitializeFromSlotCommon(Transform radioButtonRoot,
                                          SaveLoadGameOverlay.OverlayType overlayType,
                                          WorldMapBaseScreenGameLogic worldMapBaseScreenGameLogic,
                                          GameWorld gameWorld)
    {
        // Sharing group 1 makes the slot checkboxes mutually exclusive, like radio buttons.
        Checkbox.group = 1;
        _overlayType = overlayType;
        _worldMapBaseScreenGameLogic = worldMapBaseScreenGameLogic;
        _gameWorld = gameWorld;
    }

    public void DeleteAssociatedSaveFile()
    {
        // Delete the file, and then show the slot as empty.
        if (File.Exists(FilePath)) File.Delete(FilePath);
        // FilePath is set only by FileExists; when it is null, File.Exists returns false and
        // nothing is deleted.
        FileDoesNotExist();
    }

    /// <summary>
    /// Fills the labels from the root SaveSlot element's attributes and returns false if loading or
    /// any lookup throws; labels filled before the failing step keep their new text.
    /// </summary>
    private bool FileExists(string path, int slotIndex, bool isAutoSaveFile=false)
    {
        var successful = true;
        // The in-use flag and the path are set before parsing, so the path survives a failed
        // parse, while FileDoesNotExist resets only the flag.
        SlotIsInUse = true;
        SlotAvailableLabel.gameObject.SetActive(false);
        _filePath = path;
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external entities and DTDs referenced by the file are not fetched.
        xmlDoc.XmlResolver = null;
        try
        {
            xmlDoc.Load(path);
            // A missing SaveSlot root or attribute causes a null reference that the catch turns
            // into false.
            XmlNode saveSlotNode = xmlDoc.SelectSingleNode("SaveSlot");

            string checkboxLabel = (isAutoSaveFile ? "AutoSave" : "Slot") + " " + slotIndex;
            CheckBoxLabel.text = checkboxLabel;
            TimeSavedValueLabel.text = saveSlotNode.Attributes["TimeSaved"].InnerText;
            DateSavedValueLabel.text = saveSlotNode.Attributes["DateSaved"].InnerText;

            // Enum.Parse throws on an unknown mode name, marking the slot unreadable; a valid mode
            // other than the three below leaves the label empty.
            GameModeT.GameMode gameMode = (GameModeT.GameMode)Enum.Parse(typeof(GameModeT.GameMode), saveSlotNode.Attributes["GameMode"].InnerText);
            string gameModeString = String.Empty;

            if (gameMode == GameModeT.GameMode.CampaignGSA) gameModeString = "CMPGN-GSA";
            else if (gameMode == GameModeT.GameMode.CampaignRTTM) gameModeString = "CMPGN-RTTM";
            else if (gameMode == GameModeT.GameMode.Sandbox) gameModeString = "SANDBOX";

            GameModeValueLabel.text = gameModeString;
            GameDateValueLabel.text = saveSlotNode.Attributes["GameDate"].InnerText;
            PrestigeValueLabel.text = saveSlotNode.Attributes["PrestigePoints"].InnerText;
            FundsValueLabel.text = saveSlotNode.Attributes["Funds"].InnerText;
            DeleteButton.SetActive(true);
        }
        catch (Exception) // exceptions like these are expected if the file has been corrupted somehow
        {
            successful = false;
        }

        return successful;
    }        

    /// <summary>
    /// Hides every detail label plus the load and delete buttons, shows the available label, and
    /// titles the slot with the game world's EMPTY_SLOT string; the save button is left to
    /// OnChange.
    /// </summary>
    private void FileDoesNotExist()
    {
        SlotIsInUse = false;
        TimeSavedValueLabel.gameObject.SetActive(false);
        DateSavedValueLabel.gameObject.SetActive(false);
        GameModeLabel.gameObject.SetActive(false);
        GameModeValueLabel.gameObject.SetActive(false);
        GameDateLabel.gameObject.SetActive(false);
        GameDateValueLabel.gameObject.SetActive(false);
        PrestigeLabel.gameObject.SetActive(false);
        PrestigeValueLabel.gameObject.SetActive(false);
        FundsLabel.gameObject.SetActive(false);
        FundsValueLabel.gameObject.SetActive(false);
        SlotAvailableLabel.gameObject.SetActive(true);
        LoadButton.SetActive(false);
        DeleteButton.SetActive(false);

        CheckBoxLabel.text = _gameWorld.GetCommonGameWorldOrUIString("EMPTY_SLOT");
    }

    public void OnChange()
    {
        var active = Checkbox.value;

        if (_overlayType == SaveLoadGameOverlay.OverlayType.LoadGame)
        {
            // Checking a slot shows its button and unchecking hides it, but an empty slot never
            // shows the load button.
            if (SlotIsInUse) LoadButton.SetActive(active);
        }
        else if (_overlayType == SaveLoadGameOverlay.OverlayType.SaveGame)
        {
            SaveButton.SetActive(active);
        }
    }
}
