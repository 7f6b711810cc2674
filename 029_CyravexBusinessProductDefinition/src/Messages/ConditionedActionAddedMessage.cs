/*
 * Message that hands a newly added conditioned action to its receiver; the property can still be
 * replaced after construction.
 */
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;

namespace Cyravex.Business.ProductDefinition.Messages;

public class ConditionedActionAddedMessage
{
    public ConditionedActionAddedMessage(ConditionedAction conditionedAction)
    {
        ConditionedAction = conditionedAction;
    }

    public ConditionedAction ConditionedAction { get; set; }
}
