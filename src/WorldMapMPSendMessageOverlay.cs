using UnityEngine;

/// <summary>
/// The multiplayer chat box: shows the chat history and takes a message for the other player. At
/// the start of a turn the message is only added to the game; at the end of a turn sending it
/// also uploads the turn to the server.
/// </summary>
public class WorldMapMPSendMessageOverlay : UIScreenOrOverlay
{
	public UILabel MessagesHistoryLabel;
	public UIInput MessageInput;

	private bool _mustEndTurnAfterSendingThisMessage;

	public void SetValues(string messagesHistory, bool mustEndTurnAfterSendingThisMessage)
	{
		MessagesHistoryLabel.text = messagesHistory;
		_mustEndTurnAfterSendingThisMessage = mustEndTurnAfterSendingThisMessage;
	}

	/// <summary>
	/// Called by the OK button. An empty message adds nothing to the chat history.
	/// </summary>
	public void SendMessage()
	{
		string message = MessageInput.value;
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		if (_mustEndTurnAfterSendingThisMessage)
		{
			SceneOrchestratorScriptRef.UploadMPInstanceToServer(message);
		}
		else
		{
			GameWorldScriptRef.AddChatMessageEntry(message);
		}
	}
}
