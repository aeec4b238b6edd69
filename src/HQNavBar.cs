/*
 * Holds the headquarters navigation bar's buttons, their click receivers, and the current
 * selection path (element kind, program category, program, mission configuration). The back button
 * reads this path to decide which level to return to.
 */
using UnityEngine;

public class HQNavBar : MonoBehaviour
{
	public GameObject SolarSystemButton;
	public HQNavBarSolarSystemButtonER HQNavBarSolarSystemButtonERScriptRef;
	public GameObject PgmCtgsButton;
	public HQNavBarPgmCtgsButtonER HQNavBarPgmCtgsButtonERScriptRef;
	public GameObject PgmsButton;
	public HQNavBarPgmsButtonER HQNavBarPgmsButtonERScriptRef;
	public GameObject MsnCnfgsButton;
	public HQNavBarMsnCnfgsButtonER HQNavBarMsnCnfgsButtonERScriptRef;

	private SolarSystemElementsKindT _selectedSolarSystemElementKind;
	private string _selectedPgmCtgID;
	private string _selectedPgmID;
	/// <summary>
	/// -1 marks no mission configuration; the back button treats empty program IDs the same way.
	/// </summary>
	private int _selectedMsnCnfgID;

	public SolarSystemElementsKindT SelectedSolarSystemElementKind { get { return _selectedSolarSystemElementKind; } }
	public string SelectedPgmCtgID { get { return _selectedPgmCtgID; } }
	public string SelectedPgmID { get { return _selectedPgmID; } }
	public int SelectedMsnCnfgID { get { return _selectedMsnCnfgID; } }

	/// <summary>
	/// This must be called before the back button is clicked, because the back button reads these
	/// values. They are stored as given, with no checks.
	/// </summary>
	public void SetValues(SolarSystemElementsKindT selectedSolarSystemElementKind, string selectedPgmCtgID, string selectedPgmID, int selectedMsnCnfgID)
	{
		_selectedSolarSystemElementKind = selectedSolarSystemElementKind;
		_selectedPgmCtgID = selectedPgmCtgID;
		_selectedPgmID = selectedPgmID;
		_selectedMsnCnfgID = selectedMsnCnfgID;
	}

	/// <summary>
	/// The Hide methods only deactivate their button. Nothing in this class shows a button again.
	/// </summary>
	public void HideSolarSystemButton()
	{
		SolarSystemButton.SetActive(false);
	}

	public void HidePgmCtgsButton()
	{
		PgmCtgsButton.SetActive(false);
	}

	public void HidePgmsButton()
	{
		PgmsButton.SetActive(false);
	}

	public void HideMsnCnfgsButton()
	{
		MsnCnfgsButton.SetActive(false);
	}
}
