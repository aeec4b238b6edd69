/*
 * A popup with a title and a message, in one of three button layouts: OK, Yes/No, or three
 * options. Each SetValues overload writes only its own layout's button labels. The click delegates
 * are public fields for callers to assign.
 */
using UnityEngine;

public class MessagePopupOverlayGameLogic : UIScreenOrOverlay
{
	/// <summary>
	/// The numeric value of each popup type equals the number of buttons that type shows.
	/// </summary>
	public enum PopupTypeT
	{
		MessagePopUpInvalid = 0,
		MessagePopUpOK = 1,
		MessagePopUpTwoOptions = 2,
		MessagePopUpThreeOptions = 3
	};

	public UILabel TitleLabel;
	public UILabel MessageLabel;
	public UILabel OKButtonLabel;
	public UILabel YesButtonLabel;
	public UILabel NoButtonLabel;
	public UILabel Option1ButtonLabel;
	public UILabel Option2ButtonLabel;
	public UILabel Option3ButtonLabel;
	/// <summary>
	/// These fields start as null. This class only stores them, so the caller must set the ones its
	/// layout uses.
	/// </summary>
	public FunctionToExecuteOnButtonClicked OKButtonClickedDelegate = null;
	public FunctionToExecuteOnButtonClicked YesButtonClickedDelegate = null;
	public FunctionToExecuteOnButtonClicked NoButtonClickedDelegate = null;
	public FunctionToExecuteOnButtonClicked Option1ClickedDelegate = null;
	public FunctionToExecuteOnButtonClicked Option2ClickedDelegate = null;
	public FunctionToExecuteOnButtonClicked Option3ClickedDelegate = null;

	public delegate void FunctionToExecuteOnButtonClicked();

	public void SetValues(string title, string message, string OKButtonLabelText)
	{
		SetValuesInner(title, message);
		OKButtonLabel.text = OKButtonLabelText;
	}

	public void SetValues(string title, string message, string YesButtonLabelText, string NoButtonLabelText)
	{
		SetValuesInner(title, message);
		YesButtonLabel.text = YesButtonLabelText;
		NoButtonLabel.text = NoButtonLabelText;
	}

	public void SetValues(string title, string message, string Option1ButtonLabelText, string Option2ButtonLabelText,
	                      string Option3ButtonLabelText)
	{
		SetValuesInner(title, message);
		Option1ButtonLabel.text = Option1ButtonLabelText;
		Option2ButtonLabel.text = Option2ButtonLabelText;
		Option3ButtonLabel.text = Option3ButtonLabelText;
	}

	private void SetValuesInner(string title, string message)
	{
		TitleLabel.text = title;
		MessageLabel.text = message;
	}
}
