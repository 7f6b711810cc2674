/*
 * Three separate checks on product definition values. The first builds a rule whose Nand operator
 * groups two Equal conditions and confirms that the processor treats it as not-and. The second
 * resets a number option whose bounds were moved away from their defaults. The third selects a
 * list option entry by a value text that is a distinct string instance. CreateGraph provides the
 * shared base: a family-level graph with one active, visible group to attach options to.
 */
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Xunit;

namespace Cyravex.ProductDefinition.Tests;

/// <summary>Product definition faults: Nand conditions, number bounds reset, list selection by a built string.</summary>
public class ProductDefinitionValueTests
{
    private static (ProductDefinitionGraph Graph, Group Group) CreateGraph()
    {
        var graph = new ProductDefinitionGraph(ProductLevels.ProductFamily);
        graph.AddProductDefinition(ProductDefinitionFactory.CreateProductDefinition());
        var group = ProductDefinitionFactory.CreateGroup("Options", true, true);
        group.DefaultActive = true;
        group.DefaultVisible = true;
        graph.AddSubGroups(graph.GetProductDefinition(), group);
        return (graph, group);
    }

    /// <summary>"if Nand(A == True, B == True) then Target.Visible = False": with A and B both true the Nand is false.</summary>
    [Fact]
    public void NandOfTwoTrueConditionsDoesNotFire()
    {
        var (graph, group) = CreateGraph();
        // A and B feed the two conditions, and Target is the option the action would hide.
        var options = new[] { "A", "B", "Target" }.Select(name =>
        {
            var option = ProductDefinitionFactory.CreateOptionBool(name, false);
            option.DefaultActive = true;
            option.DefaultVisible = true;
            return option;
        }).ToArray();
        graph.AddOptions(group, options);

        var conditionedAction = ProductDefinitionFactory.CreateConditionedAction("Nand rule");
        conditionedAction.MappingMode = MappingMode.Family;
        graph.AddConditionedAction(conditionedAction);
        var nand = ProductDefinitionFactory.CreateLogicalOperator(LogicalOperators.Nand);
        graph.AddLogicalOperator(conditionedAction, nand);
        // Both conditions are children of the Nand operator, and each compares an option's Value
        // with "True".
        foreach (var source in options.Take(2))
        {
            var condition = ProductDefinitionFactory.CreateConditionExpression(CompareOperators.Equal);
            graph.AddExpressions(nand, condition);
            graph.AddOperandsToExpression(
                ProductDefinitionFactory.CreateOperand(OperandPositions.Left, source, nameof(Option.Value), condition, 0),
                [ProductDefinitionFactory.CreateOperand(OperandPositions.Right, bool.TrueString, condition, 0)]);
        }
        var action = ProductDefinitionFactory.CreateActionExpression(ActionOperators.Assign);
        graph.AddActionExpressions(conditionedAction, action);
        graph.AddOperandsToExpression(
            ProductDefinitionFactory.CreateOperand(OperandPositions.Left, options[2], nameof(Option.Visible), action, 0),
            [ProductDefinitionFactory.CreateOperand(OperandPositions.Right, bool.FalseString, action, 0)]);

        options[0].UserValue = bool.TrueString;
        options[1].UserValue = bool.TrueString;
        // With A and B both True, both conditions hold, Nand(true, true) is false, and so the
        // action must not run.
        new ConditionedActionProcessor(graph, null).Process(options[0], out _, MappingMode.Family);

        // Target keeps its default visibility because the action did not fire.
        Assert.True(options[2].Visible);
    }

    /// <summary>Bounds 20..30 reset to the default 0..10 keep the default value 5 instead of clamping it to 10.</summary>
    [Fact]
    public void ResetValueKeepsTheDefaultInsideTheDefaultRange()
    {
        var number = ProductDefinitionFactory.CreateOptionNumber("N", 5);
        number.DefaultMinValue = 0;
        number.DefaultMaxValue = 10;
        // MaxValue is raised to 30 before MinValue is set to 20, so the range never passes through
        // a minimum of 20 above a maximum of 10.
        number.MaxValue = 30;
        number.MinValue = 20;

        // ResetValue works from the bounds 20..30 set above together with the default range 0..10
        // and the default value 5.
        number.ResetValue();

        // The value is read back as text, so the expected result is the string "5".
        Assert.Equal("5", (string)number.Value);
    }

    /// <summary>A list option is set by a value text built at run time, not the literal instance.</summary>
    [Fact]
    public void ListOptionIsSelectedByAValueBuiltAtRunTime()
    {
        var (graph, group) = CreateGraph();
        var list = ProductDefinitionFactory.CreateOptionList("L");
        graph.AddOptions(group, list);
        var one = new OptionListValue("One", "1", true, true);
        var two = new OptionListValue("Two", "2", true, true);
        graph.AddOptionValues(list, [one, two]);

        // new string(['2']) builds a fresh string instance equal in content to "2" but not the
        // interned literal, so the entry can only be found by comparing values.
        ProcessorValueHelper.SetListOptionByValue(graph, list, new string(['2']), true);

        // Selecting "Two" leaves "One" unselected, so only one entry of the list is selected
        // afterwards.
        Assert.True(two.Selected);
        Assert.False(one.Selected);
    }
}
