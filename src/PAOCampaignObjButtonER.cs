/*
 * Handles a click on one of two campaign objective buttons and shows an OK popup.
 * PAOCampaignObjButtonType chooses between listing the long-term objectives and listing the
 * pending short-term ones. Either popup is closed by OnOKButtonClicked, which removes the topmost
 * overlay.
 */
using System.Collections.Generic;

public class PAOCampaignObjButtonER : WidgetEventReceiver
{
	public enum PAOCampaignObjButtonT
	{
		LongTermCampaignObjectives,
		ShortTermCampaignObjectives
	};

	public PAOCampaignObjButtonT PAOCampaignObjButtonType;


	private void OnClick()
	{
		Player player = GamePlayerScriptRef.Player;
		string title = string.Empty;
		string message = string.Empty;

		if (PAOCampaignObjButtonType == PAOCampaignObjButtonT.LongTermCampaignObjectives)
		{
			// Only the first long-term objective's HasBeenProcessed decides the branch; when it is
			// unprocessed, every long-term objective is listed, whether processed or not.
			if (!player.LongTermCampaignObjectives[0].HasBeenProcessed)
			{
				title = GameWorldScriptRef.GetCommonGameWorldOrUIString("LONG_TERM_CAMPAIGN_OBJECTIVE");

				foreach (CampaignObjective ai_lco in player.LongTermCampaignObjectives)
				{
					// Long-term entries are concatenated with no separator, unlike the short-term
					// loop below, which adds a newline after each one.
					message += ai_lco.ToString(GameWorldScriptRef);
				}
			}
			else
			{
				title = GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION");
				message = GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_PENDING_LONG_TERM_CAMPAIGN_OBJECTIVES");
			}

			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", title, message, OnOKButtonClicked, false);
		}
		else if (PAOCampaignObjButtonType == PAOCampaignObjButtonT.ShortTermCampaignObjectives)
		{
			// An objective counts as pending when it is unprocessed and its deadline has not
			// passed, meaning a later year or the current year at or after the current period. In
			// year 5 period 2, a deadline of year 5 period 2 still counts, while year 5 period 1
			// does not.
			List<CampaignObjective> pendingShortTermCampaignObjectives = player.ShortTermCampaignObjectives.FindAll(o => !o.HasBeenProcessed && (o.DeadlineYear > GameWorldScriptRef.CurrYear || (o.DeadlineYear == GameWorldScriptRef.CurrYear && o.DeadlinePeriod >= GameWorldScriptRef.CurrPeriod)));

			if (pendingShortTermCampaignObjectives.Count > 0)
			{
				title = GameWorldScriptRef.GetCommonGameWorldOrUIString("SHORT_TERM_CAMPAIGN_OBJECTIVE_S");

				foreach (CampaignObjective ai_sco in pendingShortTermCampaignObjectives)
				{
					message += ai_sco.ToString(GameWorldScriptRef) + "\n";
				}
			}
			else
			{
				title = GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION");
				message = GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_PENDING_SHORT_TERM_CAMPAIGN_OBJECTIVES");
			}

			// The short-term list uses the large popup, whereas the long-term list uses the small
			// one.
			SceneOrchestratorScriptRef.AddMessagePopUpOKLargeOverlayToBaseScreen("BaseScreens/InGameBaseScreen", title, message, OnOKButtonClicked, false);
		}
	}

	private void OnOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
