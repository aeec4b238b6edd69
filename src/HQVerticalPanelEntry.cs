/*
 * Base for vertical panel entries. It fills the title and description labels, and each subclass
 * must define what clicking the image does.
 */
using UnityEngine;

public abstract class HQVerticalPanelEntry : UIScreenOrOverlay 
{
	public UILabel TitleLabel;
	public UILabel DescriptionLabel;
	
	public void SetParameters(string title, string description)
	{
		TitleLabel.text = title;
		DescriptionLabel.text = description;
	}

	public abstract void ImageClickAction();
}
