using UnityEngine;

/// <summary>
/// A thumbnail in the required-components strip. Rocket entries carry launch information and can be
/// clicked and removed; payload entries pass null and cannot.
/// </summary>
public class HQMsnCnfgsReqMsnCmpThumbnailEntry : WidgetEventReceiver
{
    //screen children
    public UITexture ThumbnailTexture;
    public GameObject BorderGO;
    public GameObject RemoveButtonGO;

    public UILabel NameLabel;

    //private
    private string _missionComponentID;
    private HQMsnCnfgsOverlay _hqMsnCnfgsOverlay;
    private int _launchIndex;
    private LaunchInformation _launchInformation;
        
    //public properties
    public HQMsnCnfgsOverlay HQMsnCnfgsOverlay
    {
        get { return _hqMsnCnfgsOverlay; }
    }
    
    public int LaunchIndex
    {
        get { return _launchIndex; }
    }

    //public methods
    public void SetValues(string missionComponentID, HQMsnCnfgsOverlay hqMsnCnfgsOverlay, int launchIndex, LaunchInformation launchInformation)
    {
        _missionComponentID = missionComponentID;
        _hqMsnCnfgsOverlay = hqMsnCnfgsOverlay;
        _launchIndex = launchIndex;
        _launchInformation = launchInformation;

        // An empty ID only happens for a rocket slot with no assignment yet, so the name and
        // texture are left blank.
        if (_missionComponentID.Equals(string.Empty) == false)
        {
            NameLabel.text = GameWorldScriptRef.MissionComponentsManagerRef.GetMissionComponentName(_missionComponentID);
        }
        else
        {   //if no mission component has been assigned to this launch (should only happen in rockets assignment, not payload ones)
            NameLabel.text = string.Empty;
        }

        if(missionComponentID != string.Empty)
        {
            AssetsProviderScriptRef.GetMissionComponentThumbnailTexture(missionComponentID, delegate(Object value)
            {
                ThumbnailTexture.mainTexture = (Texture)value;
            });
        }        

        //only activate the border and removal button if the last parameter, launch information is not null (we are in the rocket assignment, and not the payload assignment entries)
        BorderGO.SetActive(!(_launchInformation == null));
        RemoveButtonGO.SetActive(!(_launchInformation == null));
    }    
    
    //--widget event receiver implementation
    private void OnClick()
    {
        // Payload entries do nothing on click.
        if (_launchInformation != null) //we are setting a rocket (not a payload), so behave accordingly (this check is performed just in case to be robust and prevent null exceptions if this field is null when padding the launch vehicles entries -- for payloads entries)
        {
            Player player = GamePlayerScriptRef.Player;

            bool atLeastOneRocketCanSupportThisLaunch = player.HasAtLeastOneRocketCapableForTheSelectedLaunch(_launchInformation, GameWorldScriptRef.MissionComponentsManagerRef);

            //open the HQ/VAB rocket program list overlay (only the rockets which are capable to launch this shuold be listed, for that, the check function player.HasAtLeastOnRocketCapableForTheSelectedLaunch() was created).            
            if (atLeastOneRocketCanSupportThisLaunch == true)
            {                
                // The rocket list is opened only when at least one owned rocket can fly this
                // launch. Otherwise the player gets an explanation instead of an empty list.
                SceneOrchestratorScriptRef.AddHQMsnCnfgsRocketListOverlayToBaseScreen(GameWorldScriptRef, _hqMsnCnfgsOverlay, _launchIndex, _launchInformation, GameWorldScriptRef.MissionComponentsManagerRef);
            }
            //otherwise, depending on the state of the VAB and on whether the player has rockets at all, we need to inform the player or redirect them
            //in order to check or develop a new rocket available or capable for the current launch.           
            else
            {
                string messageToDisplay;

                // Checks go in order: the vehicle assembly building not started, then under
                // construction, then no rockets, then no capable rockets.
                SpaceCenterBuildingState vabSpaceCenterBuildingState = player.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding);
                
                //check if VAB has not been constructed at all
                if (vabSpaceCenterBuildingState.ConstructionHasNotBegunYet() == true)
                {                    
                    messageToDisplay = GameWorldScriptRef.GetCommonGameWorldOrUIString("ASSIGN_ROCKET_BEGIN_VAB_CONSTR");

                    //add information notice over the stack                        
                    SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", //base screen name, 
                        GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), //title
                        messageToDisplay, //message 
                        GameWorldScriptRef, //gameworld script ref
                        OnRedirectToSpaceComplexPopupYesButtonClicked, //yes delegate that will get called on button yes clicked
                        OnRedirectToSpaceComplexPopupNoButtonClicked,
                        true, false);
                }
                //check if VAB is still under construction
                else if (vabSpaceCenterBuildingState.IsUnderConstruction() == true)
                {
                    // Adds the seasons remaining to the message, e.g. "... 2 SEASON_S." with the
                    // localized texts.
                    messageToDisplay = GameWorldScriptRef.GetCommonGameWorldOrUIString("VAB_CONSTR_IN_PROGRESS") + " " + vabSpaceCenterBuildingState.SeasonsRemainingBeforeMovingToNextState.ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("SEASON_S") + ".";

                    //add information notice over the stack                        
                    SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), messageToDisplay,
                        OnVABUnderConstructionPopupOKButtonClicked, true);
                }
                else
                {                    
                    //check if the player has no rockets at all
                    if (player.GetAllRocketsMissionComponentsCount(true /* also filter out rocket mission components which are sold (superseded by more advanced version) because we are assigning rockets for a real launch, where the player doesn't have the option to produce those rockets anymore */) == 0)
                    {
                        messageToDisplay = GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_ROCKET_PGMS_OPENED_YET") + "\n" + GameWorldScriptRef.GetCommonGameWorldOrUIString("REDIRECTED_TO_OPEN_ROCKET_PGM_SCREEN");
                    }
                    else //otherwise if the player has the necessary rockets but not capable, display the corresponding information message
                    {
                        messageToDisplay = GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_ROCKETS_CAPABLE") + "\n" + GameWorldScriptRef.GetCommonGameWorldOrUIString("REDIRECTED_TO_OPEN_ROCKET_PGM_SCREEN");   
                    }
                    
                    //add information notice over the stack                        
                    SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", //base screen name, 
                        GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), //title
                        messageToDisplay, //message 
                        GameWorldScriptRef, //gameworld script ref
                        OnRedirectToOpenRocketProgramPopupYesButtonClicked, //yes delegate that will get called on button yes clicked
                        OnRedirectToOpenRocketProgramPopupNoButtonClicked,
                        true, false);                   
                }
            }
                            
        }
    }

    private void OnRedirectToSpaceComplexPopupYesButtonClicked()
    {
        //pop the tochmost, the overlay popup of decision to be asked to the player, also the HQMsnCnfgs screen
        SceneOrchestratorScriptRef.PopScene(true, true);
    }
    
    private void OnRedirectToSpaceComplexPopupNoButtonClicked()
    {        
        //just remove the information overlay
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
    
    private void OnRedirectToOpenRocketProgramPopupYesButtonClicked()
    {
        MissionComponentsManager msnCmpsMngr = GameWorldScriptRef.MissionComponentsManagerRef;

        //remove overlay pop-up by hand
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

        //add the open rocket program list overlay. Notice we are also passing a reference to the HQMsnCnfgsOverlay object to manage what to do after the player leaves the open rocket program list        
        SceneOrchestratorScriptRef.AddHQOpnRckPgmListOverlayToBaseScreen(_launchInformation.LaunchType, _launchInformation.ComputeRequiredPayload(msnCmpsMngr), _launchInformation.ComputeExtraBoostProvidedByPayload(msnCmpsMngr),
                                                                                                        _hqMsnCnfgsOverlay);         
    }

    private void OnRedirectToOpenRocketProgramPopupNoButtonClicked()
    {
        //just remove the information overlay
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }

    private void OnVABUnderConstructionPopupOKButtonClicked()
    {        
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
