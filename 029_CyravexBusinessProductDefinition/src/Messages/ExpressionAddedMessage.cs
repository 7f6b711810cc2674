/*
 * Message that carries the added Expression. The constructor stores it, and the property stays
 * publicly settable.
 */
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;


namespace Cyravex.Business.ProductDefinition.Messages
{
    public class ExpressionAddedMessage
    {
        public ExpressionAddedMessage(Expression exp)
        {
            Expression = exp;
        }

        public Expression Expression { get; set; }
    }
}
