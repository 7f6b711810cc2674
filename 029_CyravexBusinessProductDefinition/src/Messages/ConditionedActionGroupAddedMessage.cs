/*
 * Message that passes a newly created conditioned-action group to its receiver; the group can
 * still be replaced after construction.
 */
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;

namespace Cyravex.Business.ProductDefinition.Messages;

public class ConditionedActionGroupAddedMessage
{
    public ConditionedActionGroupAddedMessage(ConditionedActionGroup createdGroup)
    {
        CreatedGroup = createdGroup;
    }

    public ConditionedActionGroup CreatedGroup { get; set; }
}
