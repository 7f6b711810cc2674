using Cyravex.Business.ProductDefinition.Debugging;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Helper;

/// <summary>
/// Every method is a no-op when no DebugSnapshot is given, so callers can pass null outside debug
/// mode.
/// </summary>
public static class DebuggingHelper
{
    /// <summary>
    ///     Creates a new <see cref="ConditionedActionDebugInfo" /> for any given <see cref="ConditionedAction" />.
    ///     The <see cref="ConditionedActionDebugInfo" /> is already attached to the current <see cref="DebugProcessorLoop" />.
    /// </summary>
    /// <returns>The newly created <see cref="ConditionedActionDebugInfo" /> or <c>null</c> if debug mode isn't active.</returns>
    /// <exception cref="NullReferenceException"></exception>
    public static ConditionedActionDebugInfo? RecordConditionedActionDebugInfo(DebugSnapshot? debugSnapshot,
        ConditionedAction conditionedAction, int? templateInstanceIndex)
    {
        if (debugSnapshot == null)
        {
            return null;
        }

        // A snapshot without a current loop means RecordLoopDebugInfo was not called first.
        if (debugSnapshot.CurrentLoop == null)
        {
            throw new NullReferenceException("No current loop information found for attaching ConditionedAction debug info");
        }

        return debugSnapshot.CurrentLoop.AddDebugInfoForConditionedAction(conditionedAction, templateInstanceIndex, false);
    }

    /// <summary>
    ///     Creates a new <see cref="DeliveryElementDebugInfo" /> for every <see cref="DeliveryElement" /> in the given
    ///     <see cref="IProductDefinitionGraph" />.
    ///     The <see cref="DeliveryElementDebugInfo" /> is already attached to the current <see cref="DebugProcessorLoop" />.
    /// </summary>
    /// <param name="productDefinitionGraph"></param>
    /// <param name="debugSnapshot"></param>
    public static void RecordDeliveryElementsDebugInfo(IProductDefinitionGraph productDefinitionGraph,
        DebugSnapshot? debugSnapshot)
    {
        if (debugSnapshot != null)
        {
            // CurrentLoop is passed through even when it is null; what the factory does with null
            // depends on its own code.
            DeliveryElementDebugInfoFactory.CreateForAllDeliveryElements(debugSnapshot.CurrentLoop,
                productDefinitionGraph);
        }
    }

    /// <summary>
    ///     Adds the given evaluation result to the given <see cref="ConditionedActionDebugInfo" />.
    /// </summary>
    /// <param name="debugSnapshot"></param>
    /// <param name="expression"></param>
    /// <param name="conditionExpression"></param>
    /// <param name="caDebugInfo"></param>
    public static void RecordExpressionDebugInfo(DebugSnapshot? debugSnapshot, System.Linq.Expressions.Expression expression,
        Expression conditionExpression, ConditionedActionDebugInfo? caDebugInfo)
    {
        // Skipping here also avoids compiling the expression when there is nowhere to store the
        // result.
        if (debugSnapshot == null || caDebugInfo == null)
        {
            return;
        }

        // The expression is compiled and run again only to record its value. It must take no
        // parameters and return bool, or the cast throws, and any side effects run a second time.
        bool evaluation = (bool)System.Linq.Expressions.Expression.Lambda(expression).Compile().DynamicInvoke()!;
        caDebugInfo.ExpressionsDebugInfo.SetExpressionEvaluationResult(conditionExpression, evaluation);
    }

    /// <summary>
    ///     Adds a new <see cref="DebugProcessorLoop" /> to the given <see cref="DebugSnapshot" />.
    /// </summary>
    public static void RecordLoopDebugInfo(DebugSnapshot? debugSnapshot)
    {
        if (debugSnapshot != null)
        {
            // Each call starts a new loop, and later records attach to the snapshot's CurrentLoop.
            debugSnapshot.AddDebugProcessorLoop(new DebugProcessorLoop(0));
        }
    }
}
