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
		int num;
		Player player = gameWorld.GamePlayerScriptRef.Player;
		List<string> list = new List<string>(player.GetMissionComponentsToRDIDs());
		list.Shuffle(spmRandom);
		List<string> list2 = new List<string>();
		// Half the components rounded down, with at least one: 5 gives 2, and 1 gives 1.
		int num2 = Mathf.Max(1, (int)((float)list.Count * 0.5f));
		for (num = 0; num < num2; num++)
		{
			list2.Add(list[num]);
		}
		// Number of seasons unavailable; the value is also shown in the message.
		int randomValue = spmRandom.RandomNext(1, 4);
		player.MissionComponentsUnavailable.SetMissionComponentsIDsAndNumSeasonsUnavailable(list2, randomValue);
		MissionComponentsManager missionComponentsManagerRef = gameWorld.MissionComponentsManagerRef;
		string commonGameWorldOrUIString = gameWorld.GetCommonGameWorldOrUIString("PROBLEMS_HW_PROVIDERS");
		newsItemOutputMessage = commonGameWorldOrUIString + " " + randomValue + " " + gameWorld.GetCommonGameWorldOrUIString("SEASON_S") + ":\n";
		for (num = 0; num < list2.Count; num++)
		{
			newsItemOutputMessage = newsItemOutputMessage + "- " + missionComponentsManagerRef.GetMissionComponentName(list2[num]) + "\n";
		}
	}
}
