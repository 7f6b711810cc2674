/*
 * Reports conditioned actions whose expressions are malformed in the product definition graph. An
 * expression is malformed if it has no operands, has fewer than two operands without comparing to
 * null, or has an operand edge that points to a missing node. When1 gathers the offending actions
 * into WhenResults, and Then1 turns each entry into a violation labelled with the action's Sorting
 * and Name.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using System.Linq;
using Cyravex.Business.ProductDefinition.Helper;

namespace Cyravex.Business.ProductDefinition.Rules.ConditionedActions
{
    public class ConditionedActionIsValidRule : BaseBusinessRule
    {

        /// <summary>
        /// Decides whether an expression may get by with one operand. The operator itself is
        /// checked first, and for the property and regex filter operators the comparator is checked
        /// instead.
        /// </summary>
        private static bool ComparesToNull(Expression expression)
        {
            var @operator = expression.GetOperator();

            if (ConditionedActionHelper.ComparesToNull(@operator))
            {
                return true;
            }
            
            if (@operator is ActionOperators actionOperator 
                && (actionOperator == ActionOperators.FilterByProperty || actionOperator == ActionOperators.FilterByRegex))
            {
                return ConditionedActionHelper.ComparesToNull(expression.Comparator);
            }

            return false;
        }

        public override void Then1()
        {
            // Entries are neither sorted nor deduplicated, so one violation is added for each
            // WhenResults entry.
            foreach (var whenResult in WhenResults)
            {
                var conditionedAction = whenResult.Object as ConditionedAction;

                if (conditionedAction != null)
                {
                    var violation = new RuleConstraintViolation(conditionedAction, this);
                    violation.InvolvedObjects = new object[] { conditionedAction.Sorting + " - " + conditionedAction.Name };

                    ConstraintViolations.Add(violation);
                }
            }
        }

        public override bool When1()
        {
            var conditionedActionFacts = FactLocator.Resolve<ObjectsFact<ConditionedAction>>(this);
            var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();
            foreach (var conditionedActionFact in conditionedActionFacts)
            {
                foreach (var conditionedAction in conditionedActionFact.Objects)
                {
                    foreach (var expression in productDefinitionGraph.GetExpressions(conditionedAction).ToList())
                    {
                        var operands = productDefinitionGraph.GetOperands(expression).ToList();

                        // An expression with no operands is recorded here and, unless it compares
                        // to null, again by the next check, so one action can produce several
                        // entries.
                        if (operands.Count == 0)
                        {
                            WhenResults.Add(new RuleConstraint(conditionedAction, this));
                        }

                        // A single operand is accepted only when the expression compares to null.
                        // One operand with a null-comparing operator passes, and the same
                        // expression with any other operator is recorded.
                        if (operands.Count < 2 && !ComparesToNull(expression))
                        {
                            WhenResults.Add(new RuleConstraint(conditionedAction, this));
                        }

                    foreach (var edge in operands)
                        {
                            // Edges whose source equals their target are skipped. Any other edge
                            // whose target is null or not present in the graph counts as a
                            // dangling reference.
                            if (edge.Source != edge.Target && (edge.Target == null || !productDefinitionGraph.ExistsNode(edge.Target)))
                            {
                                WhenResults.Add(new RuleConstraint(conditionedAction, this));
                            }
                        }
                    }
                }
            }
            
            return WhenResults.Count > 0;
        }
    }
}
