/*
 * Shows program counts for each celestial body on the headquarters solar system view and
 * highlights bodies that gained programs this turn. The public arrays are indexed by the integer
 * value of SolarSystemElementsKindT, and the loops run up to the length of
 * CelestialBodiesProgramsAvailable. The other arrays therefore need at least that many entries.
 * Initialize sets the base screen titles. The first Update sets highlights, button visibility and
 * counts once, and later Updates refresh only the counts. Update also flips a blink flag at least
 * 0.2 seconds apart.
 */
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;

public class HQSolarSystemOverlay : UIScreenOrOverlay
{
    /// <summary>
    /// Indexed by (int)SolarSystemElementsKindT; entries are only ever switched on in this class.
    /// </summary>
    public GameObject[] CelestialBodiesHighlights;
    public GameObject[] CelestialBodiesLabelsContainers;
    public UILabel[] CelestialBodiesProgramsOpen;
    public UILabel[] CelestialBodiesProgramsAvailable;
    public GameObject[] CelestialBodiesButtons;

    /// <summary>
    /// Time.time of the last blink flip, first set on the first Update.
    /// </summary>
    private float _blinkTimer;
    private bool _blinkState;

    public override void Initialize()
    {
        base.Initialize();
        // The title key is built from the player's space agency followed by "_HQ", and the
        // subtitle is the category selection string; both go to the top base screen's
        // InGameBaseScreen.
        SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().SetValues(
                                        GameWorldScriptRef.GetCommonGameWorldOrUIString(GamePlayerScriptRef.Player.SpaceAgency + "_HQ"),
                                        GameWorldScriptRef.GetCommonGameWorldOrUIString("CATEGORY_GROUP_SELECTION"));
    }

    protected override void Update()
    {
        base.Update();

        if (!_firstUpdateHasRan)
        {
            _firstUpdateHasRan = true;
            // The blink timer and the first-update time start from the same moment.
            _blinkTimer = _firstUpdateRanTime = Time.time;

            // Highlights and button visibility are computed only on this first frame; later frames
            // refresh only the counts.
            InitializeFlashingCelestialBodies();
            EnableOrDisableCelestialBodiesButtons();
            UpdateProgramsAvailableCelestialBodies();
        }
        else
        {
            UpdateProgramsAvailableCelestialBodies();
            DisplayInformationMessages();
        }

        // Example: with _blinkTimer at 10.0, the flag flips on the first frame after 10.2 and the
        // timer moves to that frame's time, so flips are never closer than 0.2 seconds.
        if (Time.time - _blinkTimer > 0.2f)
        {
            _blinkState = !_blinkState;
            _blinkTimer = Time.time;
        }
    }
    private void InitializeFlashingCelestialBodies()
    {
        var player = GamePlayerScriptRef.Player;

        // Program category IDs that became available on this turn.
        var prog_ctg_IDs_available = player.GetPgmCtgIDsThatBecameAvailableOnThisTurn(GameWorldScriptRef.ProgramsManagerRef);

        // Several categories can map to the same body; the set collapses them so each body's
        // highlight is handled once.
        var solarSystemElements_mustBeFlashed = new HashSet<SolarSystemElementsKindT>();

        foreach (var pColl_ID in prog_ctg_IDs_available)
        {
            var ss_kind = GameWorldScriptRef.ProgramsManagerRef.GetSolarSystemElementKindBasedOnPgmCtgID(pColl_ID);
            if (!solarSystemElements_mustBeFlashed.Contains(ss_kind))
                solarSystemElements_mustBeFlashed.Add(ss_kind);
        }

        // Only switches highlights on, so bodies not in the set keep whatever highlight state they
        // already had.
        foreach (var ss_kind in solarSystemElements_mustBeFlashed)
            CelestialBodiesHighlights[(int)ss_kind].SetActive(true);
    }

    private void EnableOrDisableCelestialBodiesButtons()
    {
        var player = GamePlayerScriptRef.Player;
        for (var i = 0; i < CelestialBodiesProgramsAvailable.Length; ++i)
        {
            int numPrograms;
            // The button is shown only when the total program count for that body is positive.
            player.GetTotalNumberOfPrograms((SolarSystemElementsKindT)i, GameWorldScriptRef.ProgramsManagerRef, out numPrograms);
            CelestialBodiesButtons[i].SetActive(numPrograms > 0);
        }
    }

    private void UpdateProgramsAvailableCelestialBodies()
    {
        var player = GamePlayerScriptRef.Player;
        for (var i = 0; i < CelestialBodiesProgramsAvailable.Length; ++i)
        {
            int numOpened;
            int numOpenedCanBe;
            int numTotal;

            player.GetNumberOfProgramsOpenedCanBeOpenedAndTotal((SolarSystemElementsKindT)i, GameWorldScriptRef.ProgramsManagerRef, out numOpened, out numOpenedCanBe, out numTotal);
            // A body with no programs at all gets its label container hidden and its texts left
            // unchanged; nothing in this class shows the container again.
            if (numTotal > 0)
            {
                CelestialBodiesProgramsOpen[i].text = numOpened.ToString();
                CelestialBodiesProgramsAvailable[i].text = numOpenedCanBe.ToString();
            }
            else
            {
                CelestialBodiesLabelsContainers[i].SetActive(false);
            }
        }
    }

    private void DisplayInformationMessages()
    {
        if (SceneOrchestratorScriptRef.IsMessagePopupOverlayBeingDisplayed())
            return;
    }
}
