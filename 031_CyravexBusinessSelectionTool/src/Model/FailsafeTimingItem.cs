/*
 * Holds fixed failsafe timing values for one module identified by Mlfb and derives total input and
 * output reaction times by adding the bus time to each. The constructor stores its arguments
 * without checks, and the derived properties are recomputed on every read.
 */
using System.Diagnostics;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Model
{
    [DebuggerDisplay("Mlfb={" + nameof(Mlfb) + "}")]
    public class FailsafeTimingItem
    {
        public FailsafeTimingItem(string mlfb,
                                  ValueWithUnit reactionTimeInput,
                                  ValueWithUnit reactionTimeOutput,
                                  ValueWithUnit runtimeInput,
                                  ValueWithUnit runtimeOutput,
                                  ValueWithUnit busTime)
        {
            Mlfb = mlfb;
            ReactionTimeInput = reactionTimeInput;
            ReactionTimeOutput = reactionTimeOutput;
            RuntimeInput = runtimeInput;
            RuntimeOutput = runtimeOutput;
            BusTime = busTime;
        }

        public string Mlfb { get; }

        public ValueWithUnit ReactionTimeInput { get; }

        public ValueWithUnit ReactionTimeOutput { get; }

        public ValueWithUnit RuntimeInput { get; }

        public ValueWithUnit RuntimeOutput { get; }

        public ValueWithUnit BusTime { get; }

        /// <summary>
        /// BusTime is passed through AsUnit with the reaction time's unit before adding. For
        /// example, if AsUnit gives 0.005 s as 5 ms, a 20 ms ReactionTimeInput yields 25 ms. The
        /// output property works the same way with ReactionTimeOutput.
        /// </summary>
        public ValueWithUnit ActualInputReactionTime => BusTime.AsUnit(ReactionTimeInput.Unit) + ReactionTimeInput;

        public ValueWithUnit ActualOutputReactionTime => BusTime.AsUnit(ReactionTimeOutput.Unit) + ReactionTimeOutput;
    }
}
