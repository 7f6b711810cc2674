/*
 * Builds small product definition graphs in code and runs the ConditionedActionProcessor over
 * them. Each rule is a conditioned action with family mapping: an And operator holds one Equal
 * condition that compares an option property with a text, and an Assign action sets another
 * option's Visible to False. Each test sets an option's UserValue and then calls Process with that
 * option as the changed one. The tests check two things: the action applies while its condition
 * holds and is undone once it stops holding, and rules run in the order their data depends on, not
 * the order they were added.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Xunit;

namespace Cyravex.ProductDefinition.Tests;

/// <summary>
/// The product definition's decision logic: conditioned actions (if condition then action) evaluated on the graph
/// by the ConditionedActionProcessor.
/// </summary>
public class ConditionedActionProcessorTests
{
    /// <summary>
    /// Returns one group with two boolean options, Trigger and Target, both active and visible from
    /// the start, and a single rule that hides Target while Trigger's value is True.
    /// </summary>
    private static (ProductDefinitionGraph Graph, OptionBool Trigger, OptionBool Target) CreateGraph()
    {
        var graph = new ProductDefinitionGraph(ProductLevels.ProductFamily);
        graph.AddProductDefinition(ProductDefinitionFactory.CreateProductDefinition());
        var group = ProductDefinitionFactory.CreateGroup("Options", true, true);
        // The group and options are active and visible by default, so any hidden state seen later
        // can only come from a rule.
        group.DefaultActive = true;
        group.DefaultVisible = true;
        graph.AddSubGroups(graph.GetProductDefinition(), group);

        var trigger = ProductDefinitionFactory.CreateOptionBool("Trigger", false);
        var target = ProductDefinitionFactory.CreateOptionBool("Target", false);
        foreach (var option in new[] { trigger, target })
        {
            option.DefaultActive = true;
            option.DefaultVisible = true;
        }
        graph.AddOptions(group, trigger, target);

        // The key names the option property to compare (Value here), and the comparison is on
        // text, so bool.TrueString ("True") is passed.
        AddRule(graph, "Hide target", trigger, nameof(Option.Value), bool.TrueString, target);
        return (graph, trigger, target);
    }

    /// <summary>
    /// Adds "if <paramref name="source" />.<paramref name="key" /> == <paramref name="value" /> then
    /// <paramref name="hidden" />.Visible = false".
    /// </summary>
    private static void AddRule(ProductDefinitionGraph graph, string name, Option source, string key, string value, Option hidden)
    {
        var conditionedAction = ProductDefinitionFactory.CreateConditionedAction(name);
        // Family mapping here matches the MappingMode.Family that every test passes to Process.
        conditionedAction.MappingMode = MappingMode.Family;
        graph.AddConditionedAction(conditionedAction);
        var and = ProductDefinitionFactory.CreateLogicalOperator(LogicalOperators.And);
        graph.AddLogicalOperator(conditionedAction, and);
        var condition = ProductDefinitionFactory.CreateConditionExpression(CompareOperators.Equal);
        graph.AddExpressions(and, condition);
        // The left operand names the source option's property, and the right operand is a literal
        // text to compare it with.
        graph.AddOperandsToExpression(
            ProductDefinitionFactory.CreateOperand(OperandPositions.Left, source, key, condition, 0),
            [ProductDefinitionFactory.CreateOperand(OperandPositions.Right, value, condition, 0)]);

        var action = ProductDefinitionFactory.CreateActionExpression(ActionOperators.Assign);
        graph.AddActionExpressions(conditionedAction, action);
        // The action's left operand names the Visible property of the option to hide, and the
        // right operand supplies the text False to assign.
        graph.AddOperandsToExpression(
            ProductDefinitionFactory.CreateOperand(OperandPositions.Left, hidden, nameof(Option.Visible), action, 0),
            [ProductDefinitionFactory.CreateOperand(OperandPositions.Right, bool.FalseString, action, 0)]);
    }

    [Fact]
    public void Process_RunsTheActionOnlyWhileItsConditionHolds()
    {
        var (graph, trigger, target) = CreateGraph();
        // These graphs need nothing for the second argument, so null is passed.
        var processor = new ConditionedActionProcessor(graph, null);
        var evaluations = new List<bool>();
        // The event reports whether the condition was met each time a conditioned action is
        // evaluated, and collecting these results lets the test check every run.
        processor.ConditionedActionEvaluated += (_, satisfied) => evaluations.Add(satisfied);

        // The first run has no changed option and evaluates the rule with Trigger still False, so
        // Target stays visible.
        processor.Process(null, out _, MappingMode.Family);
        Assert.True(target.Visible);

        trigger.UserValue = bool.TrueString;
        // Passing Trigger as the changed option makes the processor evaluate the rule that reads
        // it again.
        processor.Process(trigger, out _, MappingMode.Family);
        Assert.False(target.Visible);

        trigger.UserValue = bool.FalseString;
        // With Trigger back to False the condition fails and Target must be visible again, so the
        // action's effect does not last once the condition stops holding.
        processor.Process(trigger, out _, MappingMode.Family);
        Assert.True(target.Visible);
        // There is one evaluation per Process call: False at the start, True after the first
        // change, False after the second.
        Assert.Equal([false, true, false], evaluations);
    }

    [Fact]
    public void Process_RunsAnActionAfterTheActionWhoseResultItsConditionReads()
    {
        var graph = new ProductDefinitionGraph(ProductLevels.ProductFamily);
        graph.AddProductDefinition(ProductDefinitionFactory.CreateProductDefinition());
        var group = ProductDefinitionFactory.CreateGroup("Options", true, true);
        group.DefaultActive = true;
        group.DefaultVisible = true;
        graph.AddSubGroups(graph.GetProductDefinition(), group);
        var options = new[] { "First", "Second", "Third" }.Select(name =>
        {
            var option = ProductDefinitionFactory.CreateOptionBool(name, false);
            option.DefaultActive = true;
            option.DefaultVisible = true;
            return option;
        }).ToArray();
        graph.AddOptions(group, options);
        // Added in reverse order: the second rule reads what the first one writes.
        AddRule(graph, "Hide third", options[1], nameof(Option.Visible), bool.FalseString, options[2]);
        // "Hide second" writes Second.Visible, which is exactly what "Hide third" compares, so the
        // processor must evaluate "Hide second" first for both rules to fire in one Process call.
        AddRule(graph, "Hide second", options[0], nameof(Option.Value), bool.TrueString, options[1]);

        options[0].UserValue = bool.TrueString;
        // Only First is reported as changed, so Third can become hidden only if the processor
        // follows the dependency from Second's Visible to the other rule within the same run.
        new ConditionedActionProcessor(graph, null).Process(options[0], out _, MappingMode.Family);

        Assert.False(options[1].Visible);
        Assert.False(options[2].Visible);
    }
}
