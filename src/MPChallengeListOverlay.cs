/*
 * Holds the shared state of the challenge list overlays: the selected entry of each of three
 * kinds, and the filters that decide which challenges are shown. Selecting an entry goes through a
 * property setter that clears the old entry's highlight, enables ActionButton only for a non-null
 * entry and calls the subclass's EntryHasBeenSelected or EntryHasBeenDeselected hook. Filter
 * buttons call the Update methods, which change the public/private flags or the game-mode and
 * agency sets and then call the abstract PopulateAvailableChallenges. Subclasses rebuild their
 * rows there and use the ChallengeNeedsToBeListed overloads to test each challenge.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class MPChallengeListOverlay : MPOverlayBase, PBEMObserver
{
    /*
     ********************************
     *   INSPECTOR EXPOSED VARIABLES   *
     ********************************
     */

    public GameObject ChallengesGrid;
    public UIScrollView VerticalPanel;
    public UIScrollBar RightVerticalPanelScrollBar;
    public GameObject MPChallengeInProgressEntryPrefab;
    public GameObject MPJoinChallengeEntryPrefab;
    public GameObject MPMyIssuedChallengesEntryPrefab;

    /// <summary>
    /// Each selection field is written only through its property, so the highlight and ActionButton
    /// stay in step with it.
    /// </summary>
    private MPChallengesInProgressEntry _selectedMPChallengesInProgressEntry;
    private MPJoinChallengeEntry _selectedMPJoinChallengeEntry;
    private MPMyIssuedChallengesEntry _selectedMPMyIssuedChallengesEntry;

    /// <summary>
    /// Both flags start false, so neither public nor private challenges pass
    /// ChallengeNeedsToBeListed(bool) until a filter enables them.
    /// </summary>
    protected bool _listPrivateChallenges;
    protected bool _listPublicChallenges;
    
    /// <summary>
    /// Both sets start empty, so every game mode and agency is rejected until an Update method adds
    /// it.
    /// </summary>
    protected HashSet<MPGameModeT> _mpGameModesToList = new HashSet<MPGameModeT>();
    protected HashSet<SpaceAgencyT> _mpSpaceAgenciesToList = new HashSet<SpaceAgencyT>();
    
    public MPChallengesInProgressEntry SelectedMPChallengesInProgressEntry
    {
        get
        {
            return _selectedMPChallengesInProgressEntry;
        }
        set
        {
            // The old entry loses its highlight first; assigning the same entry again turns its
            // highlight off and then back on.
            if (_selectedMPChallengesInProgressEntry != null)
            {
                _selectedMPChallengesInProgressEntry.SetSelected(false);
            }

            _selectedMPChallengesInProgressEntry = value;

            // Assigning null disables the action button and runs EntryHasBeenDeselected instead of
            // the select hook.
            ActionButton.isEnabled = (value != null);

            if (value != null)
            {
                // The subclass hook runs before the new entry is highlighted.
                EntryHasBeenSelected();

                value.SetSelected(true);
            }
            else
            {
                EntryHasBeenDeselected();
            }
        }
    }

    public MPJoinChallengeEntry SelectedMPJoinChallengeEntry
    {
        get
        {
            return _selectedMPJoinChallengeEntry;
        }
        set
        {
            // Same sequence as the in-progress setter; it leaves the other two selection fields
            // alone but still overwrites ActionButton.isEnabled.
            if (_selectedMPJoinChallengeEntry != null)
            {
                _selectedMPJoinChallengeEntry.SetSelected(false);
            }

            _selectedMPJoinChallengeEntry = value;

            ActionButton.isEnabled = (value != null);

            if (value != null)
            {
                EntryHasBeenSelected();

                value.SetSelected(true);
            }
            else
            {
                EntryHasBeenDeselected();
            }
        }
    }

    public MPMyIssuedChallengesEntry SelectedMPMyIssuedChallengesEntry
    {
        get
        {
            return _selectedMPMyIssuedChallengesEntry;
        }
        set
        {
            // Same sequence again, for issued-challenge entries.
            if (_selectedMPMyIssuedChallengesEntry != null)
            {
                _selectedMPMyIssuedChallengesEntry.SetSelected(false);
            }

            _selectedMPMyIssuedChallengesEntry = value;

            ActionButton.isEnabled = (value != null);

            if (value != null)
            {
                EntryHasBeenSelected();

                value.SetSelected(true);
            }
            else
            {
                EntryHasBeenDeselected();
            }
        }
    }

    public abstract void EntryHasBeenSelected();

    public abstract void EntryHasBeenDeselected();

    /// <summary>
    /// Every Update...Filter method calls this after changing filter state, so it must rebuild the
    /// whole list from the current flags and sets.
    /// </summary>
    public abstract void PopulateAvailableChallenges();
    
    /*
     ********************
     *   PUBLIC ENGINE FUNCTIONS    *
     ********************
     */
    public override void Initialize()
    {
        base.Initialize();

        // Nothing is selected yet, so the action button starts disabled.
        ActionButton.isEnabled = false;
    }

    /// <summary>
    /// By default PBEM notifications are ignored; subclasses may override this.
    /// </summary>
    public virtual void PBEMNotify(string issuedCommand, PBEMManager.NotifyResults notifyResults)
    {
    }

    public void PBEMNotifyOnWWWErrorPopupOKButtonClicked()
    {
        // Pops the topmost overlay twice, first the error popup and then the overlay beneath it.
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);

        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }

    /*
     ********************
     *   PROTECTED ENGINE FUNCTIONS    *
     ********************
     */

    protected bool ChallengeNeedsToBeListed(bool isPublic)
    {
        // Example: a private challenge (isPublic false) passes only while _listPrivateChallenges
        // is true; with both flags false, no challenge passes.
        return (isPublic && _listPublicChallenges) || (!isPublic && _listPrivateChallenges);
    }

    public void UpdatePrivateChallengesFilter(bool enable)
    {
        _listPrivateChallenges = enable;

        PopulateAvailableChallenges();
    }

    public void UpdatePublicChallengesFilter(bool enable)
    {
        _listPublicChallenges = enable;

        PopulateAvailableChallenges();
    }

    protected bool ChallengeNeedsToBeListed(MPGameModeT mpGameMode)
    {
        return _mpGameModesToList.Contains(mpGameMode);
    }

    public void UpdateGameModeFilter(MPGameModeT mpGameMode, bool enable)
    {
        // The Contains checks make a repeated enable or disable leave the set unchanged, but the
        // list is still repopulated each time.
        if (enable && !_mpGameModesToList.Contains(mpGameMode))
        {
            _mpGameModesToList.Add(mpGameMode);
        }
        else if (!enable && _mpGameModesToList.Contains(mpGameMode))
        {
            _mpGameModesToList.Remove(mpGameMode);
        }

        PopulateAvailableChallenges();
    }

    protected bool ChallengeNeedsToBeListed(SpaceAgencyT spaceAgency)
    {
        return _mpSpaceAgenciesToList.Contains(spaceAgency);
    }

    public void UpdateSpaceAgencyFilter(SpaceAgencyT spaceAgency, bool enable)
    {
        // Works like UpdateGameModeFilter, applied to the agency set that
        // ChallengeNeedsToBeListed(SpaceAgencyT) reads.
        if (enable && !_mpSpaceAgenciesToList.Contains(spaceAgency))
        {
            _mpSpaceAgenciesToList.Add(spaceAgency);
        }
        else if (!enable && _mpSpaceAgenciesToList.Contains(spaceAgency))
        {
            _mpSpaceAgenciesToList.Remove(spaceAgency);
        }

        PopulateAvailableChallenges();
    }
}
