using System.Collections.Generic;
using System.Xml;

/// <summary>
/// A stretch of the RTTM opponent's campaign. Once started it runs for ActualDuration seasons
/// (BaseDuration plus or minus up to BaseDurationDeviation, drawn at start). Each season it fires
/// the events and checkpoints whose relative time it has reached. Script form:
/// &lt;CampaignBranch ID="B1" BaseDuration="8" BaseDurationDeviation="2"&gt;
///   &lt;BranchEvents&gt;&lt;BranchEvent .../&gt;&lt;/BranchEvents&gt;
///   &lt;Checkpoints&gt;&lt;Checkpoint RelativeTime="1" GoalIDRequirement="G1"&gt;&lt;BranchingOptions&gt;...&lt;/BranchingOptions&gt;&lt;/Checkpoint&gt;&lt;/Checkpoints&gt;
/// &lt;/CampaignBranch&gt;
/// A checkpoint with a goal requirement opens a branch only if the human player has reached that
/// goal.
/// </summary>
public class CampaignBranch
{
	public string ID;
	public int BaseDuration;
	public int BaseDurationDeviation;
	public int ActualDuration;
	public List<BranchEvent> BranchEvents = new List<BranchEvent>();
	public List<Checkpoint> Checkpoints = new List<Checkpoint>();

	private int _seasonsElapsed;

	public CampaignBranch()
	{
	}

	/// <summary>
	/// Share of the duration already run: 0 at start, 1 or more once the branch is over.
	/// </summary>
	public float CurrentTime
	{
		get { return (float)_seasonsElapsed / ActualDuration; }
	}

	public bool Load(XmlNode xmlNode, Dictionary<string, CampaignBranch> campaignBranches, DifficultyLevelT difficultyLevel, SpaceAgencyT spaceAgency)
	{
		ID = xmlNode.Attributes["ID"].InnerText;
		BaseDuration = int.Parse(xmlNode.Attributes["BaseDuration"].InnerText);
		BaseDurationDeviation = int.Parse(xmlNode.Attributes["BaseDurationDeviation"].InnerText);

		foreach (XmlNode branchEventNode in xmlNode.SelectNodes("BranchEvents/BranchEvent"))
		{
			BranchEvent branchEvent = new BranchEvent();
			branchEvent.Load(branchEventNode, ID);
			BranchEvents.Add(branchEvent);
		}

		foreach (XmlNode checkpointNode in xmlNode.SelectNodes("Checkpoints/Checkpoint"))
		{
			Checkpoint checkpoint = new Checkpoint();
			checkpoint.Load(checkpointNode);
			Checkpoints.Add(checkpoint);
		}

		return true;
	}

	public void ResetAndInitialize(SPMRandom random)
	{
		_seasonsElapsed = 0;
		ActualDuration = BaseDuration + random.RandomNext(-BaseDurationDeviation, BaseDurationDeviation + 1);
		if (ActualDuration < 1)
		{
			ActualDuration = 1;
		}
	}

	/// <summary>
	/// Runs one season: collects the events due in it and the branches its due checkpoints open.
	/// Something at relative time t is due in the season that takes CurrentTime from below t to t or
	/// more; the first season also takes what is at time 0.
	/// </summary>
	public void Simulate(SPMRandom random, Player theOtherPlayer, List<BranchEvent> branchEventsToExecute, List<string> newActiveCampaignBranchesIDs, int currYear, int currPeriod)
	{
		float previousTime = CurrentTime;
		_seasonsElapsed++;
		float currentTime = CurrentTime;

		foreach (BranchEvent branchEvent in BranchEvents)
		{
			if (IsDue(branchEvent.RelativeTime, previousTime, currentTime))
			{
				branchEventsToExecute.Add(branchEvent);
			}
		}

		foreach (Checkpoint checkpoint in Checkpoints)
		{
			if (IsDue(checkpoint.RelativeTime, previousTime, currentTime) &&
			    (checkpoint.GoalIDRequirement.Equals(string.Empty) || theOtherPlayer.HasAchievedOrCancelledGoal(checkpoint.GoalIDRequirement)))
			{
				string branchIDToOpen = checkpoint.RetrieveBranchIDToOpen(random);
				if (!branchIDToOpen.Equals(string.Empty))
				{
					newActiveCampaignBranchesIDs.Add(branchIDToOpen);
				}
			}
		}
	}

	private bool IsDue(float relativeTime, float previousTime, float currentTime)
	{
		return relativeTime <= currentTime && (relativeTime > previousTime || _seasonsElapsed == 1);
	}

	public XmlElement SaveData(XmlDocument doc)
	{
		XmlElement campaignBranchElement = doc.CreateElement("CampaignBranch");
		campaignBranchElement.SetAttribute("ID", ID);
		campaignBranchElement.SetAttribute("ActualDuration", ActualDuration.ToString());
		campaignBranchElement.SetAttribute("SeasonsElapsed", _seasonsElapsed.ToString());
		return campaignBranchElement;
	}

	public void LoadData(XmlNode xmlNode)
	{
		ActualDuration = int.Parse(xmlNode.Attributes["ActualDuration"].InnerText);
		_seasonsElapsed = int.Parse(xmlNode.Attributes["SeasonsElapsed"].InnerText);
	}
}
