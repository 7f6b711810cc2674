/*
 * Reorders the action expressions of conditioned actions. When1 takes each conditioned action with
 * at least two action expressions and records that action's expression sequence as one constraint.
 * Then1 passes each recorded sequence to SortHelper.Reorder. Actions with zero or one expression
 * are skipped, so a run without any multi-expression action reports false.
 */
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Rules.Auto.ConditionedActions;

public class RepairExpressionSortingAutoRule : BaseRule
{
    public override bool When1()
    {
        var conditionedActionContainingObjectsFacts
            = FactLocator.Resolve<ObjectsFact<ConditionedAction>>(this);
        var productDefinitionGraph
            = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

        foreach (var actionExpressionsToSort in conditionedActionContainingObjectsFacts
                    .Select(objectFact => objectFact.Objects)
                    .SelectMany(
                         conditionedActions => conditionedActions.Select(
                             productDefinitionGraph.GetActionExpressions))
                    .Where(HasAtLeastTwoElements))
            WhenResults.Add(new RuleConstraint(actionExpressionsToSort, this));

        return WhenResults.Count > 0;
    }


    public override void Then1()
    {
        // OfType keeps only the results holding an IEnumerable<ActionExpression>, which is the
        // shape When1 stores.
        foreach (var actionExpressionsToSort in WhenResults
                    .Select(result => result.Object)
                    .OfType<IEnumerable<ActionExpression>>())
            SortHelper.Reorder(actionExpressionsToSort);
    }


    private static bool HasAtLeastTwoElements(IEnumerable<ActionExpression> expressions)
    {
        // Skip(1).Any() stops after the second element instead of counting the whole sequence.
        return expressions.Skip(1).Any();
    }
}
