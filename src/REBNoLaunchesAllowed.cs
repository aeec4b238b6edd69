/// <summary>
/// Random event that forbids any launch next season by setting the player's launch limit to 0; it
/// applies only once the Vehicle Assembly Building has been constructed.
/// </summary>
public class REBNoLaunchesAllowed : RandomAndDecisionEventBase
{
	public REBNoLaunchesAllowed()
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
		// This has the same gate as the one-launch event, but the limit becomes 0.
		player.MaxNumLaunchesAllowedNextSeason = 0;
		newsItemOutputMessage = gameWorld.GetCommonGameWorldOrUIString("NO_LAUNCHES_ALLOWED");
	}
}
