/*
 * Tries to make a node visible by tracing back through the conditioned actions that could make it
 * visible and setting the user inputs they need. Run resets state and starts a recursive
 * SetToVisible. For each node, its containing groups are set Visible, and an option list value
 * also pulls in its option list. Actions that assign constant "True" to the node's Visible have
 * each condition satisfied: the condition's left target is made visible and then set to the
 * condition's constant. Actions that assign a non-constant operand to Visible get that operand's
 * option set to true. Selections go through the ConditionedActionProcessor.
 */
#nullable disable
#pragma warning disable CS0108 // hide inherited member

using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Graph.Algorithms;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Helper;

internal class VisibilitySetter
{
    public VisibilitySetter(IProductDefinitionGraph productDefinitionGraph, ConditionedActionProcessor processor, IXNode node)
    {
        _productDefinitionGraph = productDefinitionGraph;
        _processor = processor;
        _node = node;
    }

    private readonly IProductDefinitionGraph _productDefinitionGraph;
    private readonly ConditionedActionProcessor _processor;
    private readonly IXNode _node;
    private bool _wasSuccessful;
    /// <summary>
    /// Holds the nodes on the current recursion path, so cycles between actions and conditions stop
    /// instead of recursing forever; a node is removed on exit, so another path can visit it again.
    /// </summary>
    private readonly HashSet<IXNode> _nodesInProgress = new HashSet<IXNode>();

    public bool Run()
    {
        // The result starts as success and is cleared only when a non-default-visible option list
        // value is met on the way.
        _wasSuccessful = true;
        _nodesInProgress.Clear();
        SetToVisible(_node);
        return _wasSuccessful;
    }

    private void SetToVisible(IXNode node)
    {
        // HashSet.Add returns false when the node is already being processed higher up the call
        // chain, which ends this branch.
        if (!_nodesInProgress.Add(node))
        {
            return;
        }

        MakeContainingGroupsVisible(node);

        if (node is OptionListValue optionListValue)
        {
            // A value that is not default visible is reported as a failure, but the walk still
            // continues to its option list and actions.
            if (!optionListValue.DefaultVisible)
            {
                _wasSuccessful = false;
            }

            var optionList = _productDefinitionGraph.GetOptionList(optionListValue);
            SetToVisible(optionList);
        }

        // All conditioned actions are read again for each visited node and shared by both handlers
        // below.
        var conditionedActions = _productDefinitionGraph.GetConditionedActions(GraphSearchLevels.Recursive).ToList();

        HandleConstantVisibilityActions(node, conditionedActions);
        HandleVariableVisibilityActions(node, conditionedActions);

        _nodesInProgress.Remove(node);
    }

    private void MakeContainingGroupsVisible(IXNode node)
    {
        // Every Group among the nodes found by the breadth-first incoming search from node is set
        // Visible.
        var incomingNodes =
            Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(_productDefinitionGraph, node);
        var groups = incomingNodes.OfType<Group>();

        foreach (var group in groups)
        {
            ProcessorValueHelper.SetBusinessObjectValue(
                _productDefinitionGraph,
                group,
                nameof(group.Visible),
                true,
                true);
        }
    }

    private void HandleConstantVisibilityActions(
        IXNode node,
        IEnumerable<ConditionedAction> conditionedActions)
    {
        var conditionedActionsSettingOptionToVisible =
            conditionedActions.Where(conditionedAction => SetsVisibleTrue(conditionedAction, node));

        foreach (var conditionedAction in conditionedActionsSettingOptionToVisible)
        {
            SetRequiredConditions(conditionedAction);
        }
    }

    private void HandleVariableVisibilityActions(
        IXNode node,
        IEnumerable<ConditionedAction> conditionedActions)
    {
        foreach (var conditionedAction in conditionedActions)
        {
            // Keeps the expressions that assign to this node's Visible and takes their right
            // operands, dropping constants; constant true assignments are handled by
            // HandleConstantVisibilityActions.
            var variableSetsVisibility = _productDefinitionGraph.GetActionExpressions(conditionedAction)
                .Where((expression) => IsLeftOperandVisibility(expression, node))
                .Select((action) => GetOperand(action, OperandPositions.Right))
                .Where((operand) => !IsConstant(operand));

            foreach (var operand in variableSetsVisibility)
            {
                // The referenced variable is given "True", so the value feeding Visible becomes
                // true.
                SetUserInput(operand, bool.TrueString);
            }
        }
    }

    /// <summary>
    /// An operand counts as constant when Target == Source; otherwise it refers to a value held by
    /// another element.
    /// </summary>
    private static bool IsConstant(Operand operand)
    {
        return operand.Target == operand.Source;
    }

    private Operand GetOperand(Expression expression, OperandPositions position)
    {
        var operand = _productDefinitionGraph.GetOperands(expression)
            .FirstOrDefault(operand => operand.Position == position);
        if (null == operand)
        {
            // Any expression without an operand at the requested position aborts the whole
            // restoration.
            throw new SelectionRestorationException("Operand not found.");
        }
        return operand;
    }

    private bool SetsVisibleTrue(ConditionedAction conditionedAction, IXNode node)
    {
        var actionExpressions = _productDefinitionGraph.GetActionExpressions(conditionedAction);
        return actionExpressions.Any(expression => SetsVisibleTrue(expression, node));
    }

    private bool SetsVisibleTrue(ActionExpression actionExpression, IXNode node)
    {
        return IsRightOperandTrue(actionExpression) && IsLeftOperandVisibility(actionExpression, node);
    }

    private bool IsRightOperandTrue(ActionExpression expression)
    {
        // An ordinal string comparison with "True", so a ConstantValue of "true" or "1" does not
        // count.
        return GetOperand(expression, OperandPositions.Right).ConstantValue == bool.TrueString;
    }

    /// <summary>
    /// Each condition must compare against a constant, which becomes the value to select; the left
    /// target is made visible first and its value is set afterwards.
    /// </summary>
    private void SetRequiredConditions(ConditionedAction conditionedAction)
    {
        var conditionExpressions = _productDefinitionGraph.GetConditionExpressions(conditionedAction);

        foreach (var conditionExpression in conditionExpressions)
        {
            var rightOperand = GetOperand(conditionExpression, OperandPositions.Right);

            if (!IsConstant(rightOperand))
            {
                throw new SelectionRestorationException("Right operand in condition not constant.");
            }

            var leftOperand = GetOperand(conditionExpression, OperandPositions.Left);
            SetToVisible(leftOperand.Target);

            SetUserInput(leftOperand, rightOperand.ConstantValue);
        }
    }

    private bool IsLeftOperandVisibility(ActionExpression expression, IXNode node)
    {
        var operand = GetOperand(expression, OperandPositions.Left);
        // Matches only an operand that points at this exact node and whose Key is "Visible".
        return operand.Target == node && operand.Key == nameof(ProductDefinitionElement.Visible);
    }

    /// <summary>
    /// Resolves the Option from the target, or the owning option of an OptionValue target, and
    /// applies the selection only to option lists. A non-default-visible value is skipped. After
    /// the value is set, the processor runs for the option.
    /// </summary>
    private void SetUserInput(Operand operand, string constantValue)
    {
        var option = operand.Target as Option;
        var optionValue = operand.Target as OptionValue;

        if (null != optionValue)
        {
            option = _productDefinitionGraph.GetOption(optionValue);
        }

        if (null == option)
        {
            throw new SelectionRestorationException("Target of Operand is not an Option or OptionValue.");
        }

        if (option is not OptionList)
        {
            return;
        }

        if (null != optionValue && !optionValue.DefaultVisible)
        {
            return;
        }

        SetOptionValueSelection(option, optionValue, constantValue);

        _processor.Process(option);
    }

    private void SetOptionValueSelection(Option option, OptionValue optionValue, string selectionValue)
    {
        // bool.TryParse accepts "True" or "false" in any case, which selects the bool overload.
        // Any other text, such as "Red", is passed as a string.
        if (bool.TryParse(selectionValue, out var b))
        {
            ProcessorValueHelper.SetOptionValue(
                _productDefinitionGraph,
                option,
                b,
                optionValue,
                0,
                true);
        }
        else
        {
            ProcessorValueHelper.SetOptionValue(
                _productDefinitionGraph,
                option,
                selectionValue,
                optionValue,
                0,
                true);
        }
    }
}
