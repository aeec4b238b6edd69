/*
 * Shows a description and four background images for the selected solar system element. A
 * toggle-driven button calls SelectSolarSystemElement, and both the description text and the image
 * names are derived from the element's enum name.
 */
using UnityEngine;

public class ObservatoryOverlay : UIScreenOrOverlay
{
	// These have to match the ones in the prefabs, ugh
	private const int NumImagesPerCelestialBody = 4;

	public UIScrollView SelectedSolarSystemDescriptionVerticalPanel;
	public UILabel SelectedSolarSystemElementDescriptionLabel;
	public BackgroundSwitchManager BackgroundSwitchManager;


	public override void Initialize()
	{
		base.Initialize();

		SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString("OBSERVATORY"), string.Empty, true, true, true);
	}

	public void SelectSolarSystemElement(SolarSystemElementsKindT solarSystemElement)
	{
		Debug.Log("Selecting " + solarSystemElement.ToString());

		// Update the description text.
		SelectedSolarSystemElementDescriptionLabel.text = _UIComponentsTextScriptsManagerScriptRef.GetString(solarSystemElement.ToString());
		// Resets the description panel's scroll position for the new text.
		SelectedSolarSystemDescriptionVerticalPanel.ResetPosition();

		// Update the celestial body images.
		string[] newBackgroundNames = new string[NumImagesPerCelestialBody];

		for (int i = 0; i < NumImagesPerCelestialBody; i++)
		{
			// Each name is the enum name, an underscore and a two-digit 1-based index, so an
			// element named X gives X_01 through X_04.
			newBackgroundNames[i] = solarSystemElement.ToString() + "_" + string.Format("{0:00}", i + 1);
		}

		BackgroundSwitchManager.ClearAndSetNewBackgroundNames(newBackgroundNames);
	}
}
