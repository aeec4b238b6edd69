/// <summary>
/// Random event that removes a percentage, drawn between 4 and 10, of the player's prestige points.
/// GSA and NASA get different news wording from other agencies. It applies only while prestige is
/// above zero.
/// </summary>
public class REBPrestigeDrop : RandomAndDecisionEventBase
{
	public REBPrestigeDrop()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		return player.PrestigePoints > 0;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		float percentageLost = spmRandom.RandomNext(4f, 10f);
		// The cast truncates: 1000 points at 5.5 percent lose 55, while 10 points at 5 percent
		// lose 0.
		int prestigePointsLost = (int)(player.PrestigePoints * percentageLost / 100f);
		player.SubstractFromPrestigePoints(prestigePointsLost);
		if (player.SpaceAgency == SpaceAgencyT.GSA || player.SpaceAgency == SpaceAgencyT.NASA)
		{
			newsItemOutputMessage = gameWorld.GetCommonGameWorldOrUIString("DISGRUNTLED_EMPLOYEE_MEDIA") + " " + prestigePointsLost + " " + gameWorld.GetCommonGameWorldOrUIString("PRESTIGE_POINTS_LOWERCASE") + ".";
		}
		else
		{
			newsItemOutputMessage = gameWorld.GetCommonGameWorldOrUIString("IRREGULARITIES_PRESTIGE_DROP") + " " + prestigePointsLost + " " + gameWorld.GetCommonGameWorldOrUIString("PRESTIGE_POINTS_LOWERCASE") + ".";
		}
	}
}
