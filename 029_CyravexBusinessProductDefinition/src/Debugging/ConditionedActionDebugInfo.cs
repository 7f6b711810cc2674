/*
 * Records one conditioned action's outcome within a processor loop, which is whether it ran,
 * whether it changed a value and its nullable template instance index, plus its expression
 * details, and writes them all to the log on Dump.
 */
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Logging;

namespace Cyravex.Business.ProductDefinition.Debugging
{
    public class ConditionedActionDebugInfo
    {
        public ConditionedActionDebugInfo(ConditionedAction conditionedAction, int? templateInstanceIndex, bool didChangeValue)
        {
            ConditionedAction = conditionedAction;
            TemplateInstanceIndex = templateInstanceIndex;
            DidChangeValue = didChangeValue;
            // WasExecuted starts equal to didChangeValue but stays settable, so a caller can mark
            // an action as executed even when it changed nothing.
            WasExecuted = didChangeValue;

            ExpressionsDebugInfo = new ExpressionsDebugInfo();
        }


        public ConditionedAction ConditionedAction { get; private set; }
        public int? TemplateInstanceIndex { get; set; }
        public bool DidChangeValue { get; set; }
        public ExpressionsDebugInfo ExpressionsDebugInfo { get; set; }
        public bool WasExecuted { get; set; }

        public void Dump()
        {
            GLog.Info(this, $" + ConditionedAction #{ConditionedAction.Sorting} <{ConditionedAction.Name}>");
            GLog.Info(this, $"\t - WasExecuted: {WasExecuted}");
            GLog.Info(this, $"\t - TemplateInstanceIndex: {TemplateInstanceIndex}");
            GLog.Info(this, $"\t - DidChangeValue: {DidChangeValue}");
            ExpressionsDebugInfo.Dump();
        }
    }
}
