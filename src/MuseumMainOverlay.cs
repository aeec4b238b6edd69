/*
 * Backs the museum selection screen: SetValues picks the background by the player's agency index,
 * and Initialize sets localized museum and selection titles before refreshing.
 */
using UnityEngine;

public class MuseumMainOverlay : UIScreenOrOverlay
{
    public Texture[] BackgroundTextures;
    public UITexture BackgroundTexture;
    public void SetValues(Player player)
    {
        // BackgroundTextures needs one texture for each agency index.
        BackgroundTexture.mainTexture = BackgroundTextures[player.SpaceAgencyAsZeroBasedIndex];
    }

    public override void Initialize()
    {
        base.Initialize();

        if(!CheckForPublicFieldsValidity())
        {
            Debug.LogError("Invalid public fields!");
            return;
        }

        InGameBaseScreen inGameBaseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>();
        inGameBaseScreen.SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString("MUSEUM"), GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECTION_SCREEN"), true, true, true);

        RefreshScreen();
    }
}
