/*
 * Keeps the entries this overlay has created and can refresh each entry's assignment grid on
 * request.
 */
using System.Collections.Generic;

public class HQRocketListOverlayBase : UIScreenOrOverlay
{
	/// <summary>
	/// ForceRefreshAllManageMngeMsnCmpEntries walks this list.
	/// </summary>
	protected List<HQMngeMsnCmpEntry> _instantiatedMngeMsnCmpEntryListElements = new List<HQMngeMsnCmpEntry>();

	public void ForceRefreshAllManageMngeMsnCmpEntries()
	{
		foreach (HQMngeMsnCmpEntry hqMmngeMsnCmpEntry in _instantiatedMngeMsnCmpEntryListElements)
		{
			hqMmngeMsnCmpEntry.ForceRefreshRDAssignmentsGrid();
		}
	}
}
