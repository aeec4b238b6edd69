/*
 * Random event that makes about half of the components the player is researching unavailable for a
 * random number of seasons. Apply shuffles a copy of the component IDs and takes the first ones.
 * It hands them, with the season count, to the player's MissionComponentsUnavailable and lists
 * each name in the news message.
 */
using System.Collections.Generic;
using UnityEngine;

public class REBMissionComponentsUnavailable : RandomAndDecisionEventBase
{
	public REBMissionComponentsUnavailable()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		return gameWorld.GamePlayerScriptRef.Player.GetMissionComponentsToRDCount() > 0;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		List<string> componentIDsToRD = new List<string>(player.GetMissionComponentsToRDIDs());
		componentIDsToRD.Shuffle(spmRandom);
		List<string> unavailableComponentIDs = new List<string>();
		// Half the count, truncated, but at least one: 5 components give 2, and 1 component gives
		// 0, which is raised to 1.
		int numUnavailableComponents = Mathf.Max(1, (int)(componentIDsToRD.Count * 0.5f));
		for (int i = 0; i < numUnavailableComponents; i++)
		{
			unavailableComponentIDs.Add(componentIDsToRD[i]);
		}
		// The same drawn value goes both to the player state and into the message, so the reported
		// duration matches the applied one.
		int numSeasonsUnavailable = spmRandom.RandomNext(1, 4);
		player.MissionComponentsUnavailable.SetMissionComponentsIDsAndNumSeasonsUnavailable(unavailableComponentIDs, numSeasonsUnavailable);
		MissionComponentsManager missionComponentsManagerRef = gameWorld.MissionComponentsManagerRef;
		newsItemOutputMessage = gameWorld.GetCommonGameWorldOrUIString("PROBLEMS_HW_PROVIDERS") + " " + numSeasonsUnavailable + " " + gameWorld.GetCommonGameWorldOrUIString("SEASON_S") + ":\n";
		for (int i = 0; i < unavailableComponentIDs.Count; i++)
		{
			newsItemOutputMessage = newsItemOutputMessage + "- " + missionComponentsManagerRef.GetMissionComponentName(unavailableComponentIDs[i]) + "\n";
		}
	}
}
