/*
 * Combines child conditions with logical AND, evaluates them against a service locator, and
 * renders them as a parenthesized infix string.
 */
using Cyravex.ServiceLocation;
using System.Linq;
using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Expressions
{
    [DataContract(Name = "AND")]
    public class AndExpression : EvaluatableList
    {
        public AndExpression(System.Collections.Generic.List<IEvaluateable> expressions) : base(expressions)
        {
        }

        public AndExpression(IEvaluateable firstExpression, IEvaluateable secondExpression) : base(firstExpression, secondExpression)
        {
        }

        public AndExpression()
        {
        }

        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            // Enumerable.All stops at the first false child, so later children are not evaluated,
            // and an empty list yields true.
            return Evaluateables.All(x => x.Evaluate(serviceLocator));
        }

        public override string ToString()
        {
            // Children A and B render as "( A && B )"; a nested list child adds its own
            // parentheses.
            return $"( {string.Join(" && ", Evaluateables.Select(e => e.ToString()))} )";
        }
    }
}
