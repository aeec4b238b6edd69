/*
 * Defines a decision event that never applies to the current situation; its apply and option
 * handlers change nothing and produce an empty message.
 */
using System;

public class DEAvoidPrestigeDropAtACost : DecisionEventBase {
      public DEAvoidPrestigeDropAtACost(string option1Text, string option2Text)
            : base(option1Text, option2Text) {
      }

      public DEAvoidPrestigeDropAtACost()
            : base() {
      }

      public override bool AppliesToCurrentSituation(GameWorld gameWorld, SPMRandom spmRandom) {
            return false; // Not in the game
      }

      public override void Apply(GameWorld gameWorld, SPMRandom spmRandom, out string outputMessage) {
            // An out parameter must be assigned before the method returns, so an empty message is
            // given.
            outputMessage = String.Empty;
      }

      public override void Option1Selected(GameWorld gameWorld, SPMRandom spmRandom) {
      }

      public override void Option2Selected(GameWorld gameWorld, SPMRandom spmRandom) {
      }
}
