/*
 * Warns about conditioned actions with a condition expression that has no right operand and that
 * the ConditionedActionHelper checks judge dangerous. When1 reads the actions and the graph
 * through FactLocator and collects matches into WhenResults. Then1 turns those entries into
 * violations sorted by the action's Sorting value, so it has output only after When1 has run.
 */
using System;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.ProductDefinition.Helper;

namespace Cyravex.Business.ProductDefinition.Rules.ConditionedActions
{
    public class ConditionedActionContainsDangerousExpressionRule : BaseBusinessRule
    {
        public ConditionedActionContainsDangerousExpressionRule()
        {
            // Findings of this rule are classed as warnings, and the enum value is stored by its
            // name.
            RuleType = Model.RuleTypes.Warning.ToString();
        }
        
        public override bool When1()
        {
            var conditionedActionFacts = FactLocator.Resolve<ObjectsFact<ConditionedAction>>(this);
            var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();
            
            foreach (var conditionedActionFact in conditionedActionFacts)
            {
                // The objects are copied into a list first, so the loop runs over a snapshot of
                // the fact's collection.
                foreach (var conditionedAction in conditionedActionFact.Objects.ToList())
                {
                    foreach (var conditionExpression in productDefinitionGraph.GetConditionExpressions(conditionedAction).ToList())
                    {
                        var rightOperand = productDefinitionGraph.GetOperands(conditionExpression).ToList().FirstOrDefault(op => op.Position == OperandPositions.Right);

                        // Only expressions with no right-side operand are examined; an expression
                        // that has one never reaches the helper checks.
                        if (rightOperand == null && ConditionedActionHelper.LooksDangerous(conditionExpression, productDefinitionGraph))
                        {
                            bool isDangerousBecauseNoLogicalOperator = ConditionedActionHelper.IsDangerousBecauseNoLogicalOperatorOrNoVisibleExpression(conditionExpression, productDefinitionGraph);
                            Expression dangerousExpression = ConditionedActionHelper.GetDangerousExpression(conditionExpression, productDefinitionGraph);
                            
                            // Either helper result is enough, and an action is added once for each
                            // qualifying expression, so it can appear several times in
                            // WhenResults.
                            if (isDangerousBecauseNoLogicalOperator || dangerousExpression != null)
                            {
                                WhenResults.Add(new RuleConstraint(conditionedAction, this));
                            }
                        }
                    }
                }
            }
            
            if (WhenResults.Count > 0)
            {
                return true;
            }
            
            return false;
        }

        public override void Then1()
        {
            // Each recorded entry becomes one violation, ordered by Sorting, so duplicate entries
            // from When1 give duplicate violations.
            foreach (var conditionedAction in WhenResults.Select(whenResult => whenResult.Object as ConditionedAction).OrderBy(ca => ca.Sorting).ToList())
            {
                if (conditionedAction != null)
                {
                    var violation = new RuleConstraintViolation(conditionedAction, this);
                    // The display text joins Sorting and Name, so Sorting 3 and Name Discount give
                    // "3 - Discount".
                    violation.InvolvedObjects = new object[] { conditionedAction.Sorting + " - " + conditionedAction.Name };

                    ConstraintViolations.Add(violation);
                }
            }
        }
    }
}
