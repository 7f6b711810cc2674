/*
 * Message naming the conditioned action whose name changed; it carries the action object itself,
 * not the old or new name.
 */
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;

namespace Cyravex.Business.ProductDefinition.Messages;

public class ConditionedActionRenamedMessage
{
    public ConditionedActionRenamedMessage(ConditionedAction conditionedAction)
    {
        ConditionedAction = conditionedAction;
    }

    public ConditionedAction ConditionedAction { get; set; }
}
