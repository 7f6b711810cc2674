/*
 * Message that carries the added LogicalOperator. The constructor stores it unchanged in a
 * publicly settable property.
 */
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class LogicalOperatorAddedMessage
    {
        public LogicalOperatorAddedMessage(LogicalOperator logicalOperator)
        {
            LogicalOperator = logicalOperator;
        }

        public LogicalOperator LogicalOperator { get; set; }
    }
}
