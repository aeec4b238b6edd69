/*
 * Picks and applies at most one game event per call, from one of three pools: bad, good or
 * decision events. Initialize fills the pools, and they stay empty until it runs. Each public
 * method reads the player's trigger chance for its pool and passes it to one shared routine. That
 * routine rolls once against the chance, shuffles the pool's indices, and applies the first event
 * whose AppliesToCurrentSituation returns true.
 */
using System;
using System.Collections.Generic; 
using UnityEngine;

public class RandomEventsManager : CoreManager {
	
	/// <summary>
	/// Each pool keeps one instance per event type, and the same instances are reused on every
	/// roll.
	/// </summary>
	private List<RandomAndDecisionEventBase> _badRandomEvents = new List<RandomAndDecisionEventBase>(); 
	private List<RandomAndDecisionEventBase> _goodRandomEvents = new List<RandomAndDecisionEventBase>(); 
	private List<RandomAndDecisionEventBase> _decisionEvents = new List<RandomAndDecisionEventBase>(); 
	
	public override void Initialize (SPMRandom spmRandom, GameWorld gameWorld, SpaceAgencyT playerSpaceAgency, DifficultyLevelT difficultyLevel) {
		// Clearing before adding lets Initialize run again without duplicating entries.
		_badRandomEvents.Clear(); 
		_badRandomEvents.Add(new REBEmployeeBasicTrainingExtension()); 
		_badRandomEvents.Add(new REBEmployeeDismissed()); 
		_badRandomEvents.Add(new REBEmployeeFailedBasicTraining()); 
		_badRandomEvents.Add(new REBEmployeeResigning()); 
		_badRandomEvents.Add(new REBEmployeeUnavailable()); 
		_badRandomEvents.Add(new REBMaxNumLaunchesAllowed()); 
		_badRandomEvents.Add(new REBMissionComponentsUnavailable()); 
		_badRandomEvents.Add(new REBMoraleDrop()); 
		_badRandomEvents.Add(new REBNoLaunchesAllowed()); 
		_badRandomEvents.Add(new REBPerishedAstronaut()); 
		_badRandomEvents.Add(new REBPrestigeDrop()); 
		_badRandomEvents.Add(new REBRDResultsSetback()); 
		_badRandomEvents.Add(new REBReliabilitySetback()); 
		_badRandomEvents.Add(new REBUnexpectedCost()); 
		_badRandomEvents.Add(new REBUnexpectedCostAndNoLaunches()); 
		
		_goodRandomEvents.Clear(); 
		_goodRandomEvents.Add(new REGExtraFunding()); 
		_goodRandomEvents.Add(new REGMoraleBoost()); 
		_goodRandomEvents.Add(new REGPrestigePointsBoost()); 
		_goodRandomEvents.Add(new REGRDResultsBoost()); 
		_goodRandomEvents.Add(new REGReducedExpenditures()); 
		
		_decisionEvents.Clear(); 
		_decisionEvents.Add(new DEAvoidPrestigeDropAtACost()); 
	} 
	
	public override void Reset() { 
	} 
	
	public override void UpdateLanguageChange(object sender) {
	}
	
	public void ComputeChancesAndApplyBadRandomEvent(GameWorld gameWorld, SPMRandom spmRandom, out string outputMessage) { 
		// Bad events are gated by the player's bad-event chance, and good and decision events by
		// their own chances.
		ComputeChancesAndApplyRandomOrDecisionEvent(gameWorld, spmRandom, out outputMessage, gameWorld.GamePlayerScriptRef.Player.ChancesForTriggeringBadRandomEvents, _badRandomEvents); 
	} 
	
	public void ComputeChancesAndApplyGoodRandomEvent(GameWorld gameWorld, SPMRandom spmRandom, out string outputMessage) { 
		ComputeChancesAndApplyRandomOrDecisionEvent(gameWorld, spmRandom, out outputMessage, gameWorld.GamePlayerScriptRef.Player.ChancesForTriggeringGoodRandomEvents, _goodRandomEvents); 
	} 
	
	public void ComputeChancesAndApplyDecisionEvent(GameWorld gameWorld, SPMRandom spmRandom, out string outputMessage, out string optionA, out string optionB) { 
		// A negative index means no decision event was applied.
		int decisionEventIndex = ComputeChancesAndApplyRandomOrDecisionEvent(gameWorld, spmRandom, out outputMessage, gameWorld.GamePlayerScriptRef.Player.ChancesForTriggeringDecisionEvents, _decisionEvents); 
		if (decisionEventIndex >= 0) { 
		} 
		optionA = optionB = string.Empty; 
	} 
	
	// returns the index of the random or decision event that did happen; -1 otherwise
	private int ComputeChancesAndApplyRandomOrDecisionEvent(GameWorld gameWorld, SPMRandom spmRandom, out string outputMessage, float chancesForTriggeringRandomOrDecisionEvents, List<RandomAndDecisionEventBase> randomAndDecisionsEventsList) {
		// The message starts empty, so it stays empty when no event triggers or none applies.
		outputMessage = string.Empty; 
		
		int eventIndex = -1; 
		Player player = gameWorld.GamePlayerScriptRef.Player; 
		
		float randomFloatValue = spmRandom.RandomNext(1.0f); 
		// With a chance of 0.25, a roll of 0.1 goes on to pick an event, while 0.3 skips and
		// returns -1.
		if (randomFloatValue < chancesForTriggeringRandomOrDecisionEvents) {
			
			// initialize indexes 
			List<int> indexList = new List<int>(); 
			for (int i=0; i<randomAndDecisionsEventsList.Count; i++) { 
				indexList.Add(i); 
			} 
			// Shuffling makes the first-match scan below pick a random applicable event, not
			// always the earliest one in the list.
			indexList.Shuffle<int>(spmRandom); 
			
			int j = 0; 
			// j is declared outside the loop so that its final value shows the result, since it
			// equals Count when no event applied.
			for (; j<indexList.Count; j++) {
				if (randomAndDecisionsEventsList[indexList[j]].AppliesToCurrentSituation(gameWorld, spmRandom)) { 
					break; 
				} 
			} 
			if (j<indexList.Count) { 
				// The result is an index into the original list, not a shuffled position. With
				// order [3,0,4,1,2], if 3 fails and 0 applies, then j=1 and 0 is returned.
				eventIndex = indexList[j]; 
				randomAndDecisionsEventsList[eventIndex].Apply(gameWorld, spmRandom, out outputMessage); 
			} 
		} 
		
		return eventIndex; 
	} 
} 
