/// <summary>
/// Random event that always applies and takes a share of the player's funds drawn between 0.07 and
/// 0.15. The news key depends on the agency: GSA and NASA get UNEXPECTED_COST_A, all others
/// UNEXPECTED_COST_B.
/// </summary>
public class REBUnexpectedCost : RandomAndDecisionEventBase
{
	public REBUnexpectedCost()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		return true;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		float fundsShareLost = spmRandom.RandomNext(0.07f, 0.15f);
		// The loss is proportional to current funds: 200 funds at a 0.1 share lose 20.
		float fundsLost = player.Funds * fundsShareLost;
		player.SubstractFromFunds(fundsLost);
		if (player.SpaceAgency == SpaceAgencyT.GSA || player.SpaceAgency == SpaceAgencyT.NASA)
		{
			newsItemOutputMessage = gameWorld.GetCommonGameWorldOrUIString("UNEXPECTED_COST_A") + " " + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(fundsLost) + ".";
		}
		else
		{
			newsItemOutputMessage = gameWorld.GetCommonGameWorldOrUIString("UNEXPECTED_COST_B") + " " + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(fundsLost) + ".";
		}
	}
}
