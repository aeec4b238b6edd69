/*
 * Random event in which one available astronaut dies. Apply shuffles a copy of the available
 * astronauts and takes the first. It writes a news line naming them and records them with
 * AddFallenAstronaut in the current year and period.
 */
using System.Collections.Generic;

public class REBPerishedAstronaut : RandomAndDecisionEventBase
{
	public REBPerishedAstronaut()
	{
	}

	public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		// Apply draws from this same available list, so a true result guarantees Apply has someone
		// to pick.
		return player.GetPersonnelAvailable(PersonnelManager.EmployeeTypeT.ASTRONAUTS).Count > 0;
	}

	public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string newsItemOutputMessage)
	{
		Player player = gameWorld.GamePlayerScriptRef.Player;
		List<Employee> availableAstronauts = new List<Employee>(player.GetPersonnelAvailable(PersonnelManager.EmployeeTypeT.ASTRONAUTS));
		availableAstronauts.Shuffle(spmRandom);
		Employee employee = availableAstronauts[0];
		string theFollowingText = gameWorld.GetCommonGameWorldOrUIString("THE_FOLLOWING");
		string flightCrewTypeText = gameWorld.GetCommonGameWorldOrUIString("FLIGHT_CREW_TYPE_SINGULAR_LOWERCASE-" + player.SpaceAgency);
		string killedText = gameWorld.GetCommonGameWorldOrUIString("HAS_BEEN_KILLED");
		newsItemOutputMessage = theFollowingText + " " + flightCrewTypeText + " " + killedText + ": " + employee.Name + ".";
		player.AddFallenAstronaut(employee, gameWorld.CurrYear, gameWorld.CurrPeriod, string.Empty);
	}
}
