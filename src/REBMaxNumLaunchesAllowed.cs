/*
 * Random event that limits the player to one launch next season; it applies only once the Vehicle
 * Assembly Building has been constructed.
 */
using SpaceCenterBuildingsType = SpaceComplexDataManager.SpaceCenterBuildingsType;

public class REBMaxNumLaunchesAllowed : RandomAndDecisionEventBase
{
	public REBMaxNumLaunchesAllowed()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		var spaceCenterBuildingState = player.GetSpaceCenterBuildingState(SpaceCenterBuildingsType.VehicleAssemblyBuilding);
		return spaceCenterBuildingState.HasBeenConstructed();
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		// This overwrites the limit rather than reducing it, so any earlier value for next season
		// is replaced.
		player.MaxNumLaunchesAllowedNextSeason = 1;
		newsItemOutputMessage = gameWorld.GetCommonGameWorldOrUIString("MAX_NUM_LAUNCHES_ALLOWED_ONE");
	}
}
