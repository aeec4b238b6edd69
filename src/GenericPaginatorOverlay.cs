/*
 * Base for overlays that page through a list of entry IDs, ten per page, with a page-number widget
 * built from a prefab. Subclasses supply either an int or a string ID list. Page numbers are
 * 1-based, and the page count is the ceiling of the ID count divided by ten. InitializeInner must
 * run before the widget label can be refreshed.
 */
using System.Collections.Generic;
using UnityEngine;

public class GenericPaginatorOverlay : UIScreenOrOverlay
{
	protected const int NumEntriesPerPage = 10;

	public UILabel TitleLabel;
	public GameObject PaginatorPrefab;
	public GameObject PaginatorNode;

	private Paginator _paginator;

	private int _selectedPageNumber;

	protected List<int> _allEntriesIDs = null;
	protected List<string> _allEntriesIDsString = null;

	public int SelectedPageNumber
	{
		get { return _selectedPageNumber; }
		// Setting the page refreshes the label immediately but does not clamp the value. Range
		// checks happen only in MoveToPreviousPage and MoveToNextPage.
		set
		{
			_selectedPageNumber = value;
			RefreshSelectedPageNumber();
		}
	}

	public List<int> GetEntriesIDsInt()
	{
		return _allEntriesIDs;
	}

	public List<string> GetEntriesIDsString()
	{
		return _allEntriesIDsString;
	}

	public void SetAllEntriesIDs(List<int> allEntriesIDs)
	{
		_allEntriesIDs = allEntriesIDs;
	}

	public void SetAllEntriesIDs(List<string> allEntriesIDs)
	{
		_allEntriesIDsString = allEntriesIDs;
	}

	private bool AreEntriesIDsNonNull()
	{
		if (_allEntriesIDs != null)
			return true;
		if (_allEntriesIDsString != null)
			return true;

		return false;
	}

	/// <summary>
	/// If both lists are set, the int list takes precedence.
	/// </summary>
	private int GetEntriesIDsInUseCount()
	{
		int count = 0;

		if (_allEntriesIDs != null)
			count = _allEntriesIDs.Count;
		else if (_allEntriesIDsString != null)
			count = _allEntriesIDsString.Count;

		return count;
	}

	public void MoveToPreviousPage()
	{
		if (_selectedPageNumber > 1)
		{
			SelectedPageNumber = _selectedPageNumber - 1;
			RefreshScreen();
		}
	}

	public void MoveToNextPage()
	{
		int numAllEmployeesOfSelectedType = GetEntriesIDsInUseCount();
		// This is the ceiling of count / 10. For example, 23 IDs give 2 + 1 = 3 pages, and 0 IDs
		// give 0 pages, so Next does nothing.
		int numPages = numAllEmployeesOfSelectedType / NumEntriesPerPage +
		               (numAllEmployeesOfSelectedType % NumEntriesPerPage > 0 ? 1 : 0);

		if (_selectedPageNumber < numPages)
		{
			SelectedPageNumber = _selectedPageNumber + 1;
			RefreshScreen();
		}
	}

	protected override void RefreshScreen()
	{
		base.RefreshScreen();

		RefreshSelectedPageNumber();
	}

	protected void InitializeInner()
	{
		GameObject paginator = InstantiateAndParentGameObject(PaginatorPrefab, PaginatorNode.transform, -1);
		_paginator = paginator.GetComponent<Paginator>();
		_paginator.SetValues(this);
	}

	protected void RefreshSelectedPageNumber()
	{
		if (AreEntriesIDsNonNull())
		{
			int numAllEmployeesOfSelectedType = GetEntriesIDsInUseCount();
			int numPages = numAllEmployeesOfSelectedType / NumEntriesPerPage +
			               (numAllEmployeesOfSelectedType % NumEntriesPerPage > 0 ? 1 : 0);

			if (_paginator != null)
			{
				if (numAllEmployeesOfSelectedType > 0)
				{
					// The page number and total are split by newlines so they stack vertically,
					// for example "2\n/\n3". An empty list shows 0 of 0.
					_paginator.SetNumPageValueLabel(_selectedPageNumber.ToString() + "\n/\n" +
					                                numPages.ToString());
				}
				else
				{
					_paginator.SetNumPageValueLabel("0\n/\n0");
				}
			}
		}
	}

	/// <summary>
	/// The page index is zero-based here. For example, with 23 IDs and 10 per page, page 2 is the
	/// last partial page and yields the 3 IDs at positions 20 to 22. Earlier pages yield 10. With
	/// exactly 20 IDs, page 2 yields none.
	/// </summary>
	public List<T> GetIDsSubsetForPage<T>(List<T> employeesIDs, int pageNumberZeroBased, int numEmployeesPerPage)
	{
		List<T> subsetOfEmployeesIDs = new List<T>();

		int numEmployeesToShowOnThisPage;
		if ((employeesIDs.Count / numEmployeesPerPage) == pageNumberZeroBased)
			numEmployeesToShowOnThisPage = (employeesIDs.Count % numEmployeesPerPage);
		else
			numEmployeesToShowOnThisPage = numEmployeesPerPage;

		for (int i=0; i<numEmployeesToShowOnThisPage; ++i)
		{
			subsetOfEmployeesIDs.Add(employeesIDs[pageNumberZeroBased * numEmployeesPerPage + i]);
		}

		return subsetOfEmployeesIDs;
	}

}
