/*
 * Removes condition and action expressions that have no left operand from the product definition
 * graph. When1 gathers every such expression across all conditioned actions in the resolved facts
 * into one list and stores that list as the object of a single constraint. For each expression in
 * that list, Then1 records a constraint violation naming the owning conditioned action. It then
 * logs the expression and the input elements reachable from it, and only after that removes the
 * expression node.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Graph.Algorithms;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Rules.Auto.ConditionedActions;

public class RepairBrokenConditionsAutoRule : BaseRule
{
    private bool HasNoLeftOperand(Expression expression, IProductDefinitionGraph productDefinitionGraph)
    {
        // An expression with no operands at all also counts as lacking a left operand, because All
        // is true on an empty sequence.
        return productDefinitionGraph
               .GetOperands(expression)
               .All(op => op.Position != OperandPositions.Left);
    }


    private void IssueWarningConstraintViolation(Expression expression, IProductDefinitionGraph productDefinitionGraph)
    {
        var ca = productDefinitionGraph.GetConditionedAction(expression);
        var operatorName = expression.GetOperator()?.ToString();
        // The label joins the operator text and Sorting; for example, an operator printing as AND
        // with Sorting 3 gives AND_#3, and a null operator gives _#3.
        var expressionName = $"{operatorName}_#{expression.Sorting}";

        GLog.Warning(this, $" - Removing invalid expression {expressionName} from CA {ca.Name}");

        var constraintViolation = new RuleConstraintViolation(ca, this);
        constraintViolation.InvolvedObjects = new object[] { ca.Name, expressionName };

        ConstraintViolations.Add(constraintViolation);
    }


    private void LogInfoForNodeSubtree(InputElement node, IXGraph productDefinitionGraph)
    {
        GLog.Warning(this, $"Orphan node '{node.Id}' ({node.DefinedIn}) found, {node}");

        // Walks breadth first along outgoing edges from the expression and logs each reachable
        // node that is an InputElement; nothing is removed in this method.
        foreach (var subtreeNode in Search<IXGraph, IXNode, IXEdge>.BreathFirst
                                    .OutgoingNodes(productDefinitionGraph, node)
                                    .OfType<InputElement>())
        {
            GLog.Warning(this, $" - Subtree node to be removed: '{subtreeNode.Id}' ({subtreeNode.DefinedIn}), {subtreeNode}");
        }
    }


    public override void Then1()
    {
        GLog.Warning(this, $"{this} repairing product definition graph:");

        var productDefinitionGraph
            = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

        var allExpressionsWithoutLeftOperand
            = WhenResults.SelectMany(result => result.Object as IEnumerable<Expression>)!;

        foreach (var expression in allExpressionsWithoutLeftOperand)
        {
            IssueWarningConstraintViolation(
                expression,
                productDefinitionGraph);

            // Both calls run before RemoveNode, so the conditioned action and the outgoing nodes
            // are looked up while the expression is still in the graph.
            LogInfoForNodeSubtree(expression, productDefinitionGraph);

            productDefinitionGraph.RemoveNode(expression);
        }
    }


    public override bool When1()
    {
        var conditionedActionContainingObjectsFacts
            = FactLocator.Resolve<ObjectsFact<ConditionedAction>>(this);

        var productDefinitionGraph
            = FactLocator.ResolveGlobal<IProductDefinitionGraph>();
        
        var conditionedActions = conditionedActionContainingObjectsFacts
                                .Select(objectFact => objectFact.Objects);

        var actionExpressions
            = conditionedActions.SelectMany(conditionedActions =>
                                                conditionedActions.SelectMany(productDefinitionGraph
                                                    .GetActionExpressions));

        // Condition expressions come first in the list, then action expressions. The queries are
        // lazy until ToList, which runs all graph lookups here in When1.
        var expressionsWithoutLeftOperand
            = conditionedActions
             .SelectMany(conditionedActions => conditionedActions
                             .SelectMany(productDefinitionGraph.GetConditionExpressions)
                             .Where(exp => HasNoLeftOperand(exp, productDefinitionGraph)))
             .Cast<Expression>()
             .Concat(
                  actionExpressions
                     .Where(exp => HasNoLeftOperand(exp, productDefinitionGraph))
                     .Cast<Expression>())
             .ToList();

        if (!expressionsWithoutLeftOperand.Any())
            return false;

        WhenResults.Add(new RuleConstraint(expressionsWithoutLeftOperand, this));

        return true;
    }
}
