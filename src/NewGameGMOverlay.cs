 /*
  * First overlay of the new-game flow, offering campaign and sandbox modes for three agencies.
  * Initialize fills every label from the localised string table and clears the description. The
  * option toggles then write GameMode and SpaceAgency, which the proceed button passes on to the
  * difficulty overlay. Both stay undefined until a toggle is checked.
  */
 using UnityEngine;


 public class NewGameGMOverlay : UIScreenOrOverlay
 {
  public UILabel GameModeLabel;
  public UILabel SovietCampaignLabel;
  public UILabel USACampaignLabel;
  public UILabel GSACampaignLabel;
  public UILabel SovietSandboxLabel;
  public UILabel USASandboxLabel;
  public UILabel GSASandboxLabel;
  public UILabel GameModeDescriptionLabel;
  public UILabel ProceedButtonLabel;
  public UILabel BackButtonLabel;
  
  /// <summary>
  /// Written at run time by the option buttons and read by the proceed button; hidden from the
  /// Inspector.
  /// </summary>
  [HideInInspector] public GameModeT.GameMode GameMode = GameModeT.GameMode.GameModeUndefined;
  [HideInInspector] public SpaceAgencyT SpaceAgency = SpaceAgencyT.SpaceAgencyUndefined;
  private DifficultyLevelT DifficultyLevel = DifficultyLevelT.Undefined;
  
  
  public override void Initialize()
  {
   base.Initialize();
   
   GameModeLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("GAME_MODE");
   SovietCampaignLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("SOVIET_CAMPAIGN");
   // The USA labels use the "NASA_" string keys.
   USACampaignLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("NASA_CAMPAIGN");
   GSACampaignLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("GSA_CAMPAIGN");
   SovietSandboxLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("SOVIET_SANDBOX");
   USASandboxLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("NASA_SANDBOX");
   GSASandboxLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("GSA_SANDBOX");
   GameModeDescriptionLabel.text = string.Empty;
   ProceedButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("START");
   BackButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("CANCEL");
  }
  
  
  protected override void Update()
  {
   base.Update();
  }
 }
