using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;

namespace Cyravex.Business.ProductDefinition.Services;

// The structure of the conditioned actions, read once from the graph for a processing run of the
// ConditionedActionProcessor: its condition tree (logical operators with their condition expressions)
// and its action expressions, each with its operands (left ones first, each side in Sorting order).

/// <summary>
/// A conditioned action with its root logical operator and its action expressions.
/// </summary>
public class CacheConditionedAction
{
    public CacheConditionedAction(IProductDefinitionGraph graph, ConditionedAction conditionedAction, bool hasTemplateGroups)
    {
        ConditionedAction = conditionedAction;
        var rootLogicalOperator = graph.GetLogicalOperator(conditionedAction);
        RootLogicalOperator = rootLogicalOperator == null ? null : new CacheLogicalOperator(graph, rootLogicalOperator, hasTemplateGroups);
        ActionExpressions = graph.GetActionExpressions(conditionedAction)
            .Select(actionExpression => new CacheExpression(graph, actionExpression, hasTemplateGroups))
            .ToList();
    }

    public ConditionedAction ConditionedAction { get; }

    public CacheLogicalOperator RootLogicalOperator { get; }

    public List<CacheExpression> ActionExpressions { get; }
}

/// <summary>
/// A logical operator with its condition expressions and its nested logical operators.
/// </summary>
public class CacheLogicalOperator
{
    public CacheLogicalOperator(IProductDefinitionGraph graph, LogicalOperator logicalOperator, bool hasTemplateGroups)
    {
        LogicalOperator = logicalOperator;
        ConditionExpressions = graph.GetConditionExpressions(logicalOperator)
            .Select(conditionExpression => new CacheExpression(graph, conditionExpression, hasTemplateGroups))
            .ToList();
        LogicalOperators = graph.GetLogicalOperators(logicalOperator)
            .Select(child => new CacheLogicalOperator(graph, child, hasTemplateGroups))
            .ToList();
    }

    public LogicalOperator LogicalOperator { get; }

    public IEnumerable<CacheExpression> ConditionExpressions { get; }

    public IEnumerable<CacheLogicalOperator> LogicalOperators { get; }
}

/// <summary>
/// A condition or action expression with its operands.
/// </summary>
public class CacheExpression
{
    private readonly IProductDefinitionGraph _graph;
    private readonly bool _hasTemplateGroups;

    public CacheExpression(IProductDefinitionGraph graph, Expression expression, bool hasTemplateGroups)
    {
        _graph = graph;
        _hasTemplateGroups = hasTemplateGroups;
        Expression = expression;
        Operands = graph.GetOperands(expression, OperandPositions.Left)
            .Concat(graph.GetOperands(expression, OperandPositions.Right))
            .Select(operand => new CacheOperand(operand))
            .ToList();
    }

    public Expression Expression { get; }

    public IEnumerable<CacheOperand> Operands { get; }

    /// <summary>
    /// The number of instances of the template group whose elements the operands address (the expression
    /// is then processed once per instance), or null if no operand addresses an element inside a template
    /// group. Read from the graph on each call, since actions change the count.
    /// </summary>
    public int? TemplateCount
    {
        get
        {
            if (!_hasTemplateGroups)
            {
                return null;
            }

            var templateGroup = Operands
                .Select(operand => GetTemplateGroup(operand.Operand.Target))
                .FirstOrDefault(group => group != null);
            return templateGroup?.Count;
        }
    }

    private Group GetTemplateGroup(object element)
    {
        var group = element switch
        {
            Group elementGroup => elementGroup.Template ? null : elementGroup,
            Option option => _graph.GetGroup(option),
            OptionValue optionValue => _graph.GetGroup(optionValue),
            _ => null
        };

        while (group != null && !group.Template)
        {
            group = _graph.GetParentGroup(group);
        }

        return group;
    }
}

/// <summary>
/// An operand of a <see cref="CacheExpression" />.
/// </summary>
public class CacheOperand
{
    public CacheOperand(Operand operand)
    {
        Operand = operand;
    }

    public Operand Operand { get; }
}

/// <summary>
/// Records the values that the action expressions of one conditioned action changed.
/// </summary>
public class ActionExpressionChangeTracker
{
    private readonly List<(object Element, string PropertyName, string PreValue, string PostValue)> _changes = [];

    public void RegisterChange(object element, string propertyName, string preValue, string postValue)
    {
        _changes.Add((element, propertyName, preValue, postValue));
    }

    /// <summary>
    /// Whether any registered change left a value different from the one before.
    /// </summary>
    public bool HasChanges()
    {
        return _changes.Any(change => change.PreValue != change.PostValue);
    }
}
