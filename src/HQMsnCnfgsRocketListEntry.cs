using UnityEngine;
using System;

/// <summary>
/// One row in the rocket choice list. It can be selected only if its payload capacity for the
/// launch type covers the requirement minus the payload's own boost.
/// </summary>
public class HQMsnCnfgsRocketListEntry : UIScreenOrOverlay
{
	//background textures
	public Texture ValidRocketBackground;
	public Texture InvalidRocketBackground;
	//images
	public UITexture Background;
	//labels
    public UILabel NameLabel;
	public UITexture MainImage;
	//values
	public UILabel UnitCostValueLabel;
	public UILabel CurrReliabilityValueLabel;
    public UILabel MaxRDReliabilityValueLabel;
	public UILabel MaxReliabilityValueLabel;
	public UILabel MaxPayloadToSubOrbital;
	public UILabel MaxPayloadToLEO;
	public UILabel MaxPayloadToTLI;
	public UILabel MaxPayloadToTPI;
	public UILabel RocketCanCannotBeSelectedLabel;
	//private	
	private int _launchIndex;
	private string _missionComponentID;
	private HQMsnCnfgsRocketListOverlay _HQMsnCnfgsRocketListOverlay;
	private bool _isEnabledForSelection;

	//public methods
	public virtual void SetValues(int launchIndex, MissionComponent missionComponent, HQMsnCnfgsRocketListOverlay hqMsnCnfgsRocketListOverlay, LaunchInformation.LaunchTypeT launchType, float minPayloadRequired, float extraBoostProvidedByPayload)
	{
		//fill level parameters
		_launchIndex = launchIndex;
		_missionComponentID = missionComponent.ID;
		_HQMsnCnfgsRocketListOverlay = hqMsnCnfgsRocketListOverlay;

		//fill labels
		NameLabel.text = missionComponent.Name;
		UnitCostValueLabel.text = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(missionComponent.UnitCost);
		CurrReliabilityValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(missionComponent.CurrReliability);
		MaxRDReliabilityValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(missionComponent.MaxRDReliability);
        MaxReliabilityValueLabel.text = StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(missionComponent.MaxReliability);		
		MaxPayloadToSubOrbital.text = StringsFormatter.GetMassOrPayloadFormattedString(missionComponent.PayloadToSubOrbital);
		MaxPayloadToLEO.text = StringsFormatter.GetMassOrPayloadFormattedString(missionComponent.PayloadToLEO);
		MaxPayloadToTLI.text = StringsFormatter.GetMassOrPayloadFormattedString(missionComponent.PayloadToTLI);
		MaxPayloadToTPI.text = StringsFormatter.GetMassOrPayloadFormattedString(missionComponent.PayloadToTPI);

		//fill image		
        AssetsProviderScriptRef.GetMissionComponentTexture(missionComponent.ID, delegate(UnityEngine.Object value)
        {
            MainImage.mainTexture = (Texture)value;
        });

		//update check values . --!> Notice the minimum payload required as a parameter here shouldn't mix the payload weight with the extra boost provided by the payload because this is not taken into account here. We have to substract it before calling the function
		float maxPayloadSupported = missionComponent.GetMaxPayloadSupported(launchType);
        // The boost is subtracted because the rocket does not have to carry it; needing 10 with 2
        // of boost means a rocket rated at 8 qualifies.
        float minPayloadRequiredMinusExtraBoostProvidedByPayload = minPayloadRequired - extraBoostProvidedByPayload;
        
        // Equality counts as capable, matching the ">=" shown on the label.
        _isEnabledForSelection = (maxPayloadSupported >= minPayloadRequiredMinusExtraBoostProvidedByPayload);
        
        if(_isEnabledForSelection == true)
        {   //highlight with highlight texture background
            Background.mainTexture = ValidRocketBackground;
            RocketCanCannotBeSelectedLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("ROCKET_CAN_BE_SELECTED") + "\n" + StringsFormatter.GetMassOrPayloadFormattedString(maxPayloadSupported) + " >= " + StringsFormatter.GetMassOrPayloadFormattedString(minPayloadRequiredMinusExtraBoostProvidedByPayload);
        }
        else
        {   //highlight with lowlight texture background
            Background.mainTexture = InvalidRocketBackground;
            RocketCanCannotBeSelectedLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("ROCKET_CANNOT_BE_SELECTED") + "\n" + StringsFormatter.GetMassOrPayloadFormattedString(maxPayloadSupported) + " < " + StringsFormatter.GetMassOrPayloadFormattedString(minPayloadRequiredMinusExtraBoostProvidedByPayload);
        }

	}

    //widget event receiver
    private void OnClick()
	{
		//check if it can be set
		if(_isEnabledForSelection == true)
		{
			//save locally this properties so they don't get lost when the following operations are performed
			int launchIndexSave = _launchIndex;
			string missionComponentIDSave = _missionComponentID;
			//pop setect rocket screen
			SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

			//set new rocket for this particular launch on the msncmps required thumbnails scrollview
			_HQMsnCnfgsRocketListOverlay.HQMsnCnfgsOverlay.SetRocket(launchIndexSave, missionComponentIDSave);
		}
		//otherwise display information message
		else
		{
            SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
                GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECTED_ROCKET_NOT_ENOUGH_CAPABILITIES"), OnOKButtonClicked, false);			
		}
	}

	private void OnOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
