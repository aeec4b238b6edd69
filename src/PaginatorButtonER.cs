/// <summary>
/// On click, asks the overlay stored by SetValues to go back a page for PreviousPage and forward
/// for any other type; clicking before SetValues leaves the reference null.
/// </summary>
public class PaginatorButtonER : WidgetEventReceiver
{
	public enum PaginatorTypeT
	{
		PreviousPage,
		NextPage
	};

	public PaginatorTypeT PaginatorType;

	private GenericPaginatorOverlay _genericPaginatorOverlay;


	public void SetValues(GenericPaginatorOverlay genericPaginatorOverlay)
	{
		_genericPaginatorOverlay = genericPaginatorOverlay;
	}

	private void OnClick()
	{
		if (PaginatorType == PaginatorTypeT.PreviousPage)
		{
			_genericPaginatorOverlay.MoveToPreviousPage();
		}
		else
		{
			_genericPaginatorOverlay.MoveToNextPage();
		}
	}
}
