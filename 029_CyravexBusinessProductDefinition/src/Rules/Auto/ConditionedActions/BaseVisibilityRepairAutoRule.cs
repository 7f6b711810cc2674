/*
 * Scans the condition expressions of every conditioned action in the resolved facts. Each
 * expression that has no right operand and that LooksDangerous reports as dangerous is passed to
 * the abstract When hook, which derived rules implement. When1 reports a hit only through
 * WhenResults, so a hook that adds nothing makes it return false. GetConditionsToRepair then reads
 * back the results that hold a Tuple of conditioned action and expression and groups the
 * expressions by their conditioned action.
 */
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Rules.Auto.ConditionedActions;

/// <summary>
/// This base rule finds condition expressions without a right operand that look dangerous and hands them on for repair.
/// </summary>
public abstract class BaseVisibilityRepairAutoRule : BaseRule
{
    /// <summary>
    /// Receives conditions that needed a repair.
    /// </summary>
    protected abstract void When(IProductDefinitionGraph productDefinitionGraph,
        ConditionExpression expression, ConditionedAction conditionedAction);

    /// <summary>
    /// Public interface to do facts locating.
    /// </summary>
    public override bool When1()
    {
        var conditionedActionContainingObjectsFacts
            = FactLocator.Resolve<ObjectsFact<ConditionedAction>>(this);

        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

        foreach (var conditionedActionContainingObjectsFact in conditionedActionContainingObjectsFacts)
        {
            var conditionedActions = conditionedActionContainingObjectsFact.Objects
                                                                           .ToList();

            foreach (var ca in conditionedActions)
            foreach (var expression in productDefinitionGraph
                                      .GetConditionExpressions(ca)
                                      .ToList())
            {
                // The operand check runs first, so LooksDangerous is only evaluated for
                // expressions that lack a right operand.
                if (productDefinitionGraph.GetOperands(expression)
                              .ToList()
                              .FirstOrDefault(op => op.Position == OperandPositions.Right) ==
                    null &&
                    expression.LooksDangerous(productDefinitionGraph))
                    When(productDefinitionGraph, expression, ca);
            }
        }

        return WhenResults.Count > 0;
    }

    /// <summary>
    /// Returns a map of all conditioned action expressions to repair from the hits.
    /// </summary>
    protected Dictionary<ConditionedAction, List<ConditionExpression>> GetConditionsToRepair()
    {
        var cAsToExpressionsToRepair 
            = new Dictionary<ConditionedAction, List<ConditionExpression>>();

        // Results whose object is not a Tuple<ConditionedAction, ConditionExpression> become null
        // in the cast and are dropped by the filter.
        foreach (var tuple in WhenResults.Select(result =>
                             result.Object as Tuple<ConditionedAction, ConditionExpression>)
                         .Where(x => x != null)!)
        {
            // Grouping example: hits (A, e1), (A, e2), (B, e3) give A → [e1, e2] and B → [e3]. A
            // duplicate pair appears twice in its list.
            if (cAsToExpressionsToRepair.ContainsKey(tuple!.Item1))
                cAsToExpressionsToRepair[tuple.Item1]
                    .Add(tuple.Item2);
            else
                cAsToExpressionsToRepair.Add(tuple.Item1,
                    new List<ConditionExpression> { tuple.Item2 });
        }

        return cAsToExpressionsToRepair;
    }
}
