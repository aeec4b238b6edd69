/// <summary>
/// Fills the main menu's five option labels with strings looked up by key from the game world
/// during initialization, after base initialization has run.
/// </summary>
public class MainMenuOverlay : UIScreenOrOverlay
{
    public UILabel SinglePlayerLabel;
    public UILabel MultiplayerLabel;
    public UILabel PreferencesLabel;
    public UILabel AboutLabel;
    public UILabel ExitLabel;

    public override void Initialize()
    {
        base.Initialize();

        // Setup text
        SinglePlayerLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("SINGLE_PLAYER");
        MultiplayerLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("MULTIPLAYER");
        PreferencesLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("PREFERENCES");
        AboutLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("ABOUT");
        ExitLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("EXIT");
    }
}
