/*
 * Construction popup for one space-center building. SetValues fills the labels, image and button
 * state, and stores which building and cost a purchase applies to. BuildOrUpgradeButtonClicked
 * then marks the building as under construction, charges the cost and asks the world map screen to
 * redraw. ExitConstructionMode switches the map out of construction mode. SetValues must run
 * before either handler, because both use the stored screen reference.
 */
using UnityEngine;                                                                                                                    
using System;                                                                                                                         
using System.Xml.Serialization;                                                                                           
                                                                                                                                      
public class WorldMapConstructionMenuOverlay : UIScreenOrOverlay                                                                      
{                                                                                                                                     
    public UILabel TitleLabel;                                                                                                        
    public UILabel MessageLabel;                                                                                                      
    public UILabel CurrentMaintenanceValueLabel;                                                                                      
    public UILabel FutureMaintenanceValueLabel;                                                                                       
    public UILabel ConstructionTimeValueLabel;                                                 
    public UILabel BuildOrUpgradeButtonLabel;                                                                                         
    public UITexture BuildingImage;                                                                                                   
    public UIButton BuildOrUpgradeButton;                                                                                             
                                                                                                                                      
    /// <summary>
    /// Set by SetValues and dereferenced by both button handlers.
    /// </summary>
    private WorldMapBaseScreenGameLogic _worldMapBaseScreenGameLogic;                                                                 
    private SpaceComplexDataManager.SpaceCenterBuildingsType _spaceCenterBuildingType;                                                
    /// <summary>
    /// Compared with funds in SetValues and charged on purchase.
    /// </summary>
    private int _buildOrUpgradeCost;                                                                                                  
   
    /// <summary>
    /// Maintenance values are formatted as money. Construction time is shown as the number followed
    /// by the localized lowercase seasons word, so 3 becomes "3 " plus that word.
    /// </summary>
    public void SetValues(string title, string message, int currentMaintenanceValue, int futureMaintenanceValue, 
                          string buildOrUpgradeButtonLabel, WorldMapBaseScreenGameLogic worldMapBaseScreenGameLogic,
                            SpaceComplexDataManager.SpaceCenterBuildingsType spaceCenterBuildingType, int buildOrUpgradeCost, int constructionTime,
                                int currentStateIndexNumber, float playerCurrFunds, GameWorld gameWorld)
    {                                                                                                                                 
        TitleLabel.text = title;
        MessageLabel.text = message;
        CurrentMaintenanceValueLabel.text = StringsFormatter.GetMoneyFormattedString(currentMaintenanceValue);
        FutureMaintenanceValueLabel.text = StringsFormatter.GetMoneyFormattedString(futureMaintenanceValue);
        ConstructionTimeValueLabel.text = constructionTime + " " + gameWorld.GetCommonGameWorldOrUIString("SEASONS_LOWERCASE");
        BuildOrUpgradeButtonLabel.text = buildOrUpgradeButtonLabel;
        _worldMapBaseScreenGameLogic = worldMapBaseScreenGameLogic;                                                                   
        _spaceCenterBuildingType = spaceCenterBuildingType;                                                                           
        _buildOrUpgradeCost = buildOrUpgradeCost;                                                                                     
                                                                                                                    
        // The image is chosen by building type, current state index and agency, and is assigned in
        // the callback.
        AssetsProviderScriptRef.GetBuildingForConstructionModePopup(spaceCenterBuildingType, currentStateIndexNumber, GamePlayerScriptRef.Player.SpaceAgency, (UnityEngine.Object value) => {
            BuildingImage.mainTexture = (Texture)value;
        });

        // Disabled only when funds are strictly below the cost: funds of 49.5 against a cost of 50
        // disable it, while equal funds keep it enabled. Nothing in this class enables the button
        // again.
        if (playerCurrFunds < _buildOrUpgradeCost) {                                                                                  
            BuildOrUpgradeButton.isEnabled = false;                                                                                   
        }                                                                                                                             
    }                                                                                                                                 
                                                                                                                                      
    /// <summary>
    /// The state is changed before the redraw, so the map picks up the under-construction textures
    /// through the building state string. Funds are reduced by the stored cost, relying on
    /// SetValues having disabled the button when funds were short. This method does not remove the
    /// overlay.
    /// </summary>
    public void BuildOrUpgradeButtonClicked()                                                                                         
    {                                                                                                                                 
        Player playerRef = GamePlayerScriptRef.Player;                                                                                
        playerRef.SetSpaceCenterBuildingState(_spaceCenterBuildingType, SpaceCenterBuildingState.SpaceCenterBuildingStateT.InConstructionOrUpgrading, GameWorldScriptRef.SpaceComplexDataManagerRef);
        playerRef.SubstractFromFunds(_buildOrUpgradeCost); 
        _worldMapBaseScreenGameLogic.UpdateSpaceCenterWorldMap();                                                        
    }                                                                                                                                 
                                                                                                                                      
    public void ExitConstructionMode()                                                                                                
    { 
        // The property setter also unchecks the checkbox and hides every construction bar.
        _worldMapBaseScreenGameLogic.IsInConstructionMode = false;
    }                                                                             
}                                                                                                                                     
