/*
 * Records, for each Expression, whether it evaluated to true, and logs those records through
 * GLog.Info. SetExpressionEvaluationResult stores through the dictionary indexer, so a repeated
 * expression overwrites its earlier result instead of adding a second entry, and the count Dump
 * prints is the number of distinct expressions.
 */
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Logging;

namespace Cyravex.Business.ProductDefinition.Debugging
{
    public class ExpressionsDebugInfo
    {
        public ExpressionsDebugInfo()
        {
            DidEvaluateToTrue = new Dictionary<Expression, bool>();
        }

        public Dictionary<Expression, bool> DidEvaluateToTrue { get; private set; }

        public void Dump()
        {
            GLog.Info(this, $"\t + ExpressionsDebugInfo ({DidEvaluateToTrue.Count} expressions):");
            foreach (var kvp in DidEvaluateToTrue)
            {
                GLog.Info(this, $"\t\t * {kvp.Key}: {kvp.Value}");
            }
        }

        private void InternalAddExpression(Expression expression, bool didEvaluateToTrue)
        {
           DidEvaluateToTrue[expression] = didEvaluateToTrue;
        }

        public void SetExpressionEvaluationResult(Expression expression, bool result)
        {
            InternalAddExpression(expression, result);
        }
    }
}
