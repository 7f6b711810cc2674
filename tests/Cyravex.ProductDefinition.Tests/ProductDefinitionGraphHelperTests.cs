/*
 * Builds a product family graph with one group and two boolean options, and excludes one option
 * from delivery. A conditioned action with an And operator holds an Equal condition over that
 * option's value. The test then checks how the delivery cleanup treats an option that is still
 * referenced.
 */
using Cyravex.Business.ProductDefinition.Exceptions;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Xunit;

namespace Cyravex.ProductDefinition.Tests;

/// <summary>Preparing a product definition graph for delivery.</summary>
public class ProductDefinitionGraphHelperTests
{
    /// <summary>
    /// An option not to be delivered that a conditioned action still reads: the removal stops with the
    /// action named, and the option stays in the graph with its action.
    /// </summary>
    [Fact]
    public void RemovingANonDeliveredOptionStillUsedByAConditionedActionFails()
    {
        var graph = new ProductDefinitionGraph(ProductLevels.ProductFamily);
        graph.AddProductDefinition(ProductDefinitionFactory.CreateProductDefinition());
        var group = ProductDefinitionFactory.CreateGroup("Options", true, true);
        graph.AddSubGroups(graph.GetProductDefinition(), group);
        var trigger = ProductDefinitionFactory.CreateOptionBool("Trigger", false);
        var target = ProductDefinitionFactory.CreateOptionBool("Target", false);
        // Delivery false makes the trigger a candidate for removal, while the target stays
        // deliverable.
        trigger.Delivery = false;
        graph.AddOptions(group, trigger, target);

        var conditionedAction = ProductDefinitionFactory.CreateConditionedAction("Hide target");
        conditionedAction.MappingMode = MappingMode.Family;
        graph.AddConditionedAction(conditionedAction);
        var and = ProductDefinitionFactory.CreateLogicalOperator(LogicalOperators.And);
        graph.AddLogicalOperator(conditionedAction, and);
        var condition = ProductDefinitionFactory.CreateConditionExpression(CompareOperators.Equal);
        graph.AddExpressions(and, condition);
        // The condition reads Trigger.Value on the left and the constant string bool.TrueString on
        // the right, so the action depends on the option being removed.
        graph.AddOperandsToExpression(
            ProductDefinitionFactory.CreateOperand(OperandPositions.Left, trigger, nameof(Option.Value), condition, 0),
            [ProductDefinitionFactory.CreateOperand(OperandPositions.Right, bool.TrueString, condition, 0)]);

        var exception = Assert.Throws<GraphHelperException>(() => ProductDefinitionGraphHelper.RemoveElementsNotToBeDelivered(graph));

        Assert.Contains("Hide target", exception.Message);
        // After the throw, the trigger still resolves to exactly this one action, so the failed
        // removal left both in place.
        Assert.Equal(new[] { conditionedAction }, graph.GetConditionedActions(trigger));
    }
}
