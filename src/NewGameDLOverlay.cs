 /*
  * Difficulty selection overlay in the new-game flow. SetValues receives the game mode and space
  * agency chosen on the previous overlay, and the difficulty toggles write DifficultyLevel. The
  * start button then reads all three to launch the game. Initialize fills the fixed labels from
  * the localised string table and clears the description until a difficulty is picked.
  */
 using UnityEngine;

 public class NewGameDLOverlay : UIScreenOrOverlay
 {
  public UILabel DifficultyLevelLabel;
  public UILabel NormalButtonLabel;
  public UILabel HardButtonLabel;
  public UILabel BuzzHardButtonLabel;
  public UILabel DifficultyLevelDescriptionLabel;
  public UILabel StartButtonLabel;
  public UILabel BackButtonLabel;
  
  private GameModeT.GameMode _gameMode = GameModeT.GameMode.GameModeUndefined;
  private SpaceAgencyT _spaceAgency = SpaceAgencyT.SpaceAgencyUndefined;
  /// <summary>
  /// Stays Undefined until a difficulty toggle becomes checked; it is public so the toggles can
  /// write it, and hidden from the Inspector.
  /// </summary>
  [HideInInspector] public DifficultyLevelT DifficultyLevel = DifficultyLevelT.Undefined;
  
  
  public GameModeT.GameMode GameMode
  {
   get { return _gameMode; }
  }
  
  
  public SpaceAgencyT SpaceAgency
  {
   get { return _spaceAgency; }
  }
  
  
  public override void Initialize()
  {
   base.Initialize();
   
   DifficultyLevelLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("DIFFICULTY_LEVEL");
   NormalButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("NORMAL");
   HardButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("HARD");
   BuzzHardButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("BUZZHARD");
   DifficultyLevelDescriptionLabel.text = string.Empty;
   StartButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("START");
   BackButtonLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("CANCEL");
  }


  public void SetValues(GameModeT.GameMode gameMode, SpaceAgencyT spaceAgency)
  {
   _gameMode = gameMode;
   _spaceAgency = spaceAgency;
  }
  
  
  protected override void Update()
  {
   base.Update();
  }
 }
