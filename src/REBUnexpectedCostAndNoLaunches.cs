/// <summary>
/// Random event combining a funds loss and a launch ban. It applies once the Vehicle Assembly
/// Building has been constructed, removes a share of funds drawn between 0.07 and 0.15, sets next
/// season's launch limit to 0, and reports both in one news line.
/// </summary>
public class REBUnexpectedCostAndNoLaunches : RandomAndDecisionEventBase
{
	public REBUnexpectedCostAndNoLaunches()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		var spaceCenterBuildingState = player.GetSpaceCenterBuildingState(SpaceComplexDataManager.SpaceCenterBuildingsType.VehicleAssemblyBuilding);
		return spaceCenterBuildingState.HasBeenConstructed();
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		float fundsShareLost = spmRandom.RandomNext(0.07f, 0.15f);
		float fundsLost = player.Funds * fundsShareLost;
		player.SubstractFromFunds(fundsLost);
		// This has the same effect as the no-launches event, applied on top of the cost.
		player.MaxNumLaunchesAllowedNextSeason = 0;
		string accidentText = gameWorld.GetCommonGameWorldOrUIString("MAJOR_ACCIDENT_VAB");
		string fundsLostText = StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(fundsLost);
		string noLaunchesText = gameWorld.GetCommonGameWorldOrUIString("PAID_AND_NO_LAUNCHES");
		newsItemOutputMessage = accidentText + " " + fundsLostText + " " + noLaunchesText + ".";
	}
}
