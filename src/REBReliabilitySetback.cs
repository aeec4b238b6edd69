/*
 * Random event that cuts the reliability of some randomly chosen components under research and
 * lists each one's setback and resulting reliability. Apply shuffles a copy of the component IDs,
 * draws how many are hit, and draws a negative delta for each. It applies the deltas in shuffled
 * order and then builds the message from the same first entries.
 */
using System.Collections.Generic;

public class REBReliabilitySetback : RandomAndDecisionEventBase
{
	/// <summary>
	/// These are public bounds for the per-component draw; each drawn value is negated before use.
	/// </summary>
	public float MinReliabilitySetback = 7f;

	public float MaxReliabilitySetback = 15f;

	public REBReliabilitySetback()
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
		int numComponentsHit = spmRandom.RandomNext(1, componentIDsToRD.Count);
		float[] reliabilityDeltas = new float[numComponentsHit];
		for (int i = 0; i < numComponentsHit; i++)
		{
			reliabilityDeltas[i] = 0f - spmRandom.RandomNext(MinReliabilitySetback, MaxReliabilitySetback);
		}
		for (int j = 0; j < numComponentsHit; j++)
		{
			string mCID = componentIDsToRD[j];
			// Each delta is replaced by what ModifyCurrReliability returns, so the message shows
			// that returned value rather than the raw draw.
			reliabilityDeltas[j] = player.GetMissionComponent(mCID).ModifyCurrReliability(reliabilityDeltas[j]);
		}
		newsItemOutputMessage = gameWorld.GetCommonGameWorldOrUIString("REL_TEST_DESIGN_FLAW") + ":\n";
		for (int k = 0; k < numComponentsHit; k++)
		{
			string mCID = componentIDsToRD[k];
			newsItemOutputMessage = newsItemOutputMessage + player.GetMissionComponent(mCID).Name + " - " + gameWorld.GetCommonGameWorldOrUIString("SETBACK") + ": " + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(reliabilityDeltas[k]) + " - " + gameWorld.GetCommonGameWorldOrUIString("CURR_REL_ABREV") + ": " + StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(player.GetMissionComponent(mCID).CurrReliability) + ".\n";
		}
	}
}
