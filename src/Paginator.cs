/*
 * Links the previous and next page buttons to one GenericPaginatorOverlay and shows the page text
 * it is given. SetValues must run before either button is clicked, since the buttons keep that
 * overlay reference.
 */
using UnityEngine;

public class Paginator : MonoBehaviour
{
	public UILabel NumPageValueLabel;

	public PaginatorButtonER PaginatorPreviousButtonERScriptRef;
	public PaginatorButtonER PaginatorNextButtonERScriptRef;


	public void SetValues(GenericPaginatorOverlay genericPaginatorOverlay)
	{
		PaginatorPreviousButtonERScriptRef.SetValues(genericPaginatorOverlay);
		PaginatorNextButtonERScriptRef.SetValues(genericPaginatorOverlay);
	}

	public void SetNumPageValueLabel(string text)
	{
		NumPageValueLabel.text = text;
	}
}
