/*
 * Combines child conditions with logical OR, evaluates them against a service locator, and renders
 * them as a parenthesized infix string.
 */
using Cyravex.ServiceLocation;
using System.Linq;
using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Expressions
{
    [DataContract(Name = "OR")]
    public class OrExpression : EvaluatableList
    {
        public OrExpression(System.Collections.Generic.List<IEvaluateable> expressions) : base(expressions)
        {
        }

        public OrExpression(IEvaluateable firstExpression, IEvaluateable secondExpression) : base(firstExpression, secondExpression)
        {
        }

        public OrExpression()
        {
        }

        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            // Enumerable.Any stops at the first true child, so later children are skipped, and an
            // empty list yields false.
            return Evaluateables.Any(x => x.Evaluate(serviceLocator));
        }

        public override string ToString()
        {
            // Children A and B render as "( A || B )"; a nested list child adds its own
            // parentheses.
            return $"( {string.Join(" || ", Evaluateables.Select(e => e.ToString()))} )";
        }
    }
}
