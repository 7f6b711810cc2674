/*
 * Evaluates rule sets made of a condition tree and a list of action expressions against a product
 * definition graph, and writes the resulting values back into the graph. Process first rolls the
 * graph back to user or default values and applies inverse actions for template groups. It then
 * runs each cached rule once in sorted order, once per template instance when the rule carries a
 * template count. Each condition tree is turned into a LINQ expression over constant operand
 * values, compiled and invoked; when it yields true, the action expressions run in their Sorting
 * order. Setting a template Group's Count clones the template subgraph, and the clones are tracked
 * in two caches that persist across Process calls and are pruned at the start of each one.
 * Per-instance article counts are staged as "TemplateCount_<index>" properties and folded into
 * Count at the end of Process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Globalization;
using System.Text.RegularExpressions;
using Group = Cyravex.Business.ProductDefinition.Model.Structure.Group;
using Cyravex.Business.ProductDefinition.Debugging;
using Cyravex.Business.ProductDefinition.Exceptions;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Helper.ConditionedActionSortingHelper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.Services;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Graph.GraphPathValues;
using Cyravex.Logging;
using Cyravex.Text;
using Cyravex.XGraph;
using Article = Cyravex.Business.ProductDefinition.Model.Article;
using Expression = System.Linq.Expressions.Expression;

namespace Cyravex.Business.ProductDefinition.Services;

/// <summary>
/// Instances keep state between Process calls: the sorted rule cache, the template copy mappings
/// and the recorded article option value counts, so one processor should be tied to one graph at a
/// time through Update.
/// </summary>
public class ConditionedActionProcessor
{
    /// <summary>
    /// Prefix of the staged per-instance article count keys, for example "TemplateCount_2" for
    /// instance 2; HandleArticleAssociations selects properties by this prefix.
    /// </summary>
    private const string ArticleTemplateCountName = "TemplateCount";

    private readonly IBaseProductService _baseProductService;
    /// <summary>
    /// Expressions that staged a per-instance article count; HandleArticleAssociations walks their
    /// operands to fold the staged values into Count and then empties this list.
    /// </summary>
    private readonly List<CacheExpression> _articleCountExpressions = [];
    /// <summary>
    /// Rules sorted for _currentMappingMode; rebuilt by Process only when the mode changes or the
    /// list is empty, and emptied by Update and Reset.
    /// </summary>
    private readonly List<CacheConditionedAction> _cachedConditionedActions = [];
    /// <summary>
    /// Mapping mode the cached rules were built for; None forces a rebuild on the next Process, and
    /// the MappintItSelf flag changes how values are written and how copies are resolved.
    /// </summary>
    private MappingMode _currentMappingMode;
    /// <summary>
    /// For each action expression that set a template group's Count, the cloned root groups it
    /// created, in creation order; its list length is the current number of instances used to
    /// compute the add or remove delta.
    /// </summary>
    private readonly Dictionary<ActionExpression, List<Group>> _rootGroupCache = [];
    /// <summary>
    /// For each template element, its copies in instance order, so position i in the list is the
    /// element used for template instance index i.
    /// </summary>
    private readonly Dictionary<InputElement, List<InputElement>> _templateGroupsMappingList = [];
    /// <summary>
    /// Operands whose Count was written by SetValueForArticleOptionValue outside MappintItSelf
    /// mode; the next Process subtracts their counts from the article association before
    /// recomputing.
    /// </summary>
    private readonly ISet<CountAssociation> _articleOptionValueCountAssociations = new HashSet<CountAssociation>();
    /// <summary>
    /// Resolved once so the Regex compare operator can call IsLike from inside a built expression
    /// tree.
    /// </summary>
    private static readonly MethodInfo IsLikeMi = typeof(ConditionedActionProcessor).GetMethod(nameof(IsLike), BindingFlags.Static | BindingFlags.NonPublic);
    /// <summary>
    /// Index passed in by the caller for one Process run; while set, per-template loops are
    /// disabled and every rule runs at this index. Reset to null in Process's finally block.
    /// </summary>
    private int? _fixTemplateInstanceIndex;
    /// <summary>
    /// Only non-null during a Process run with recording enabled; the DebuggingHelper calls receive
    /// null otherwise.
    /// </summary>
    private DebugSnapshot _snapshot;
    /// <summary>
    /// Bound to the current graph, so Update creates a new one when the graph changes.
    /// </summary>
    private ArticleOptionFilter _articleOptionFilter;

    public ConditionedActionProcessor(IProductDefinitionGraph productDefinitionGraph,IBaseProductService baseProductService)
    {
        ProductDefinitionGraph = productDefinitionGraph;
        _baseProductService = baseProductService;
        // Starting from None guarantees that the first Process call builds the rule cache.
        _currentMappingMode = MappingMode.None;
        IsSnapshotRecordingEnabled = false;
        _articleOptionFilter = new ArticleOptionFilter(ProductDefinitionGraph, baseProductService);

    }

    public bool IsSnapshotRecordingEnabled { get; set; }

    public IProductDefinitionGraph ProductDefinitionGraph { get; private set; }


    /// <summary>
    /// Hands the graph and this processor to a SelectionRestorer, which drives the restoration of
    /// the given ordered articles.
    /// </summary>
    public void RestoreSelection(IEnumerable<string> orderedArticles)
    {
        var restorer = new SelectionRestorer();
        restorer.RestoreSelection(orderedArticles, ProductDefinitionGraph, this);
    }


    /// <summary>
    /// Raised for every evaluation in ValidateAndExecuteConditionedAction with the condition
    /// result, including false results and rules that have no action expressions.
    /// </summary>
    public event Action<ConditionedAction, bool> ConditionedActionEvaluated;


    private void ClearArticleOptionValueCountAssociations()
    {
        // Undoes the contributions of the previous run: a recorded count of 3 on an article
        // association at 5 leaves 2, while one at 1 would become -2 and is clamped to 0.
        foreach (var countAssociation in _articleOptionValueCountAssociations)
        {
            //we need the UpdatableArticleOptionValue as countAssociation.Target is a snapshot!
            var updatableArticleOptionValue = ProductDefinitionGraph.GetArticleAssociation(countAssociation.Target as ArticleOptionValue);
            updatableArticleOptionValue.Count -= countAssociation.Count;
            if (updatableArticleOptionValue.Count < 0)
            {
                updatableArticleOptionValue.Count = 0;
            }

            //Update Operand for Processing
            countAssociation.Count = 0;
        }

        // Emptied so the same contributions are not subtracted again on the next call.
        _articleOptionValueCountAssociations.Clear();
    }

    /// <summary>
    /// Sets all Count of invisible Articles to 0
    /// </summary>
    private void ClearInvisibleCountAssociations()
    {
        // Only article count associations that currently hold a positive count can need zeroing.
        var associationsToCheck = ProductDefinitionGraph.GetIdentifiableAssociations<CountAssociation>()
            .Where(countAss => countAss.Count > 0 && countAss.Target is Article.Article)
            .ToList();

        // For each rule, the first action-expression operand that is one of those associations is
        // taken; rules that touch none of them are skipped.
        foreach (var conditionedAction in _cachedConditionedActions)
        {
            CountAssociation countAssociation = null;
            foreach (var actionExpression in conditionedAction.ActionExpressions)
            {
                var operand = actionExpression.Operands.FirstOrDefault(operand => associationsToCheck.Contains(operand.Operand));
                if (operand != null)
                    countAssociation = operand.Operand;
                if (countAssociation != null)
                    break;
            }
            if(countAssociation == null)
                continue;

            // With a template count, the condition is re-evaluated per instance 0..n-1 and only
            // the staged TemplateCount_i value of a failing instance is set to "0"; without one,
            // the whole Count becomes 0 when the condition fails. This runs before
            // HandleArticleAssociations, so a zeroed staged value adds nothing.
            var templateCount = FindTemplateCountForConditionedAction(conditionedAction);
            if (templateCount != null)
            {
                for (var i = 0; i < templateCount; i++)
                {
                    // Passing null debug info keeps these re-evaluations out of the snapshot.
                    if (!ValidateCondition(conditionedAction.RootLogicalOperator, null, i))
                    {
                        var key = ArticleTemplateCountName + "_" + i;
                        if (countAssociation.ContainsKey(key))
                        {
                            countAssociation[key] = "0";
                        }
                    }
                }
            }
            else
            {
                if (!ValidateCondition(conditionedAction.RootLogicalOperator, null, null))
                {
                    ProcessorValueHelper.SetBusinessObjectValue(ProductDefinitionGraph, countAssociation, "Count", 0);
                }
            }
        }
    }

    ///<summary>
    ///Iterates all Options in the ProductDefinitionGraph and sets the default value for the invisible ones
    ///</summary>
    public void ClearInvisibleValues()
    {
        // The node list is materialized with ToList before filtering, so the graph's node
        // collection is not being enumerated while SetDefaultValue writes to options.
        var allInVisibleOptions = ProductDefinitionGraph.Nodes.OfType<Option>()
            .ToList()
            .Where(option => !IsOptionVisible(option));
        foreach (var invisibleOption in allInVisibleOptions)
        {
            ProcessorValueHelper.SetDefaultValue(ProductDefinitionGraph, invisibleOption);
        }
    }

    /// <summary>
    /// Uses the first and the last operand as left and right; a single-operand condition such as
    /// IsNull gets the same operand on both sides. Operand values are read now and embedded as
    /// constants, so the result reflects the graph at build time.
    /// </summary>
    private Expression ConditionExpressionToLinqExpression(CacheExpression cacheExpression, int? templateInstanceIndex)
    {
        var leftLinqExpression = OperandToConstantExpression(cacheExpression.Operands.First(), templateInstanceIndex);
        var rightLinqExpression = OperandToConstantExpression(cacheExpression.Operands.Last(), templateInstanceIndex);
        if (cacheExpression.Expression is ConditionExpression expression)
        {
            return CreateOperatorExpression(leftLinqExpression, rightLinqExpression, expression.Operator, expression);
        }
        // Returns null when the cached expression is not a ConditionExpression.
        return null;
    }

    private Expression ConditionExpressionsAsLinqExpression(CacheLogicalOperator logicalOperator, int? templateInstanceIndex,
        ConditionedActionDebugInfo caDebugInfo)
    {
        // Conditions of this node come first, followed by the results of the nested logical
        // operators, and all are joined left to right; for And over a, b, c this gives (a AndAlso
        // b) AndAlso c.
        var validateConditionsLinqExpressions = new List<Expression>();
        foreach (var cacheExpression in logicalOperator.ConditionExpressions)
        {
            var conditionedActionValue = ConditionExpressionToLinqExpression(cacheExpression, templateInstanceIndex);
            DebuggingHelper.RecordExpressionDebugInfo(_snapshot, conditionedActionValue, cacheExpression.Expression,
                caDebugInfo);

            validateConditionsLinqExpressions.Add(conditionedActionValue);
        }

        // Nested logical operators are built recursively with the same template index and debug
        // info, so a whole tree is evaluated for one instance.
        var lOperatorExpression =
            logicalOperator.LogicalOperators.Select(lo => ConditionExpressionsAsLinqExpression(lo, templateInstanceIndex, caDebugInfo));
        validateConditionsLinqExpressions.AddRange(lOperatorExpression);

        Expression actValidateConditionLinqExpression = null;
        foreach (var linqExpression in validateConditionsLinqExpressions)
        {
            if (actValidateConditionLinqExpression == null)
            {
                // The first operand of a Not operator is negated here; for Nand and Nor the
                // combined result is negated once after all operands are joined.
                if (logicalOperator.LogicalOperator.Operator == LogicalOperators.Not)
                {
                    actValidateConditionLinqExpression = Expression.Not(linqExpression);
                }
                else
                {
                    actValidateConditionLinqExpression = linqExpression;
                }
            }
            else
            {
                // Every further operand is joined to the accumulated expression with this node's
                // operator.
                actValidateConditionLinqExpression = GetExpressionByLogicalOperator(actValidateConditionLinqExpression, linqExpression, logicalOperator);
            }
        }

        if (actValidateConditionLinqExpression != null &&
            (logicalOperator.LogicalOperator.Operator == LogicalOperators.Nand ||
             logicalOperator.LogicalOperator.Operator == LogicalOperators.Nor))
        {
            // Example: Nand over a and b becomes Not(a AndAlso b), and Nor over a and b becomes
            // Not(a OrElse b).
            actValidateConditionLinqExpression = Expression.Not(actValidateConditionLinqExpression);
        }

        // A node without any conditions or nested operators evaluates to true, so a rule with an
        // empty condition tree always executes.
        return actValidateConditionLinqExpression ?? Expression.Constant(true);
    }

    private Expression CreateOperatorExpression(Expression left, Expression right, CompareOperators expressionOperator, ConditionExpression conditionExpression)
    {
        // The LINQ comparison factories throw InvalidOperationException when the two constant
        // types have no such operator, so both operands must end up with comparable types.
        switch (expressionOperator)
        {
            case CompareOperators.Equal:
                return Expression.Equal(left, right);
            case CompareOperators.GreaterThan:
                return Expression.GreaterThan(left, right);
            case CompareOperators.GreaterThanOrEqual:
                return Expression.GreaterThanOrEqual(left, right);
            case CompareOperators.IsNotNull:
                // IsNull and IsNotNull are decided immediately from the left constant; the right
                // operand is ignored.
                return Expression.Constant(!IsLinqExpressionNull(left));
            case CompareOperators.IsNull:
                return Expression.Constant(IsLinqExpressionNull(left));
            case CompareOperators.LessThan:
                return Expression.LessThan(left, right);
            case CompareOperators.LessThanOrEqual:
                return Expression.LessThanOrEqual(left, right);
            case CompareOperators.NotEqual:
                return Expression.NotEqual(left, right);
            case CompareOperators.Regex:
                // The call matches IsLike's (object, string) signature, so the right constant must
                // be a string pattern.
                return Expression.Call(IsLikeMi, left, right);
            // PropertyValue reads the left constant as an identifier string, replaces it with that
            // product property's value and compares with Comparator; a Comparator of PropertyValue
            // is rejected because it would recurse into this branch again.
            case CompareOperators.PropertyValue:
                if (conditionExpression.Comparator == null || string.IsNullOrEmpty(conditionExpression.PropertyKey))
                {
                    throw new InvalidOperationException("conditionExpression.Comparator or conditionExpression.PropertyKey is null");
                }
                if (conditionExpression.Comparator.Value == CompareOperators.PropertyValue)
                {
                    throw new InvalidOperationException("Comparator cannot be 'PropertyValue'");
                }
                var propertyMlfb = (left as ConstantExpression)?.Value as string;
                left = GetPropertyValue(propertyMlfb, conditionExpression.PropertyKey);
                return CreateOperatorExpression(left, right, conditionExpression.Comparator.Value, conditionExpression);
            default:
                throw new InvalidOperationException(expressionOperator.ToString());
        }
    }

    private static bool IsLike(object term, string regexPattern)
    {
        // The pattern is compiled on each call and IsMatch is unanchored, so a partial match
        // counts; a null term is matched as an empty string.
        var regex = new Regex(regexPattern);
        return regex.IsMatch(term?.ToString() ?? "");
    }

    private Expression GetPropertyValue(string mlfb, string propertyKey)
    {
        // An empty identifier and a null property value both yield a null constant, which IsNull
        // and IsNotNull can test.
        if (string.IsNullOrEmpty(mlfb))
        {
            return Expression.Constant(null);
        }

        var propertyValue = _baseProductService.GetPropertyValueById(mlfb, propertyKey, true);
        if (propertyValue.IsNull)
        {
            return Expression.Constant(null);
        }

        //Property values could be numbers or strings... output accordingly, so that == comparisons will still work:
        if (propertyValue.Unit.IsNumberUnit())
        {
            return Expression.Constant(propertyValue.AsDouble(), typeof(double));
        }


        // Non-numeric units go through the same double parsing as ordinary operands, and the
        // constant is typed with the runtime type of the result.
        var value = DoubleValueHelper.TryParseValueToDouble(propertyValue.AsString());
        return Expression.Constant(value, value.GetType());
    }

    private void ExecuteAction(CacheExpression expression, int? templateInstanceIndex, ActionExpressionChangeTracker changeTracker)
    {
        // First throws when there is no left-position operand, so every executed action expression
        // must have one.
        var leftOperand = expression.Operands.First(op => op.Operand.Position == OperandPositions.Left);

        // The right value is computed before the template index check, so its evaluation errors
        // surface even for skipped instances.
        var rightValue = GetRightValue(expression, templateInstanceIndex);
        // We skip the operand object if it's a templateInstanceIndex and the templateInstanceIndex does not match
        if (leftOperand.Operand is TemplateInstanceIndexOperand tio && tio.TemplateInstanceIndex != templateInstanceIndex)
            return;
        // The target object is resolved for the current instance and its property is looked up by
        // the operand key through reflection.
        var leftOperandObject = GetOperandObject(leftOperand.Operand, templateInstanceIndex);
        var leftProperty = leftOperandObject.GetType().GetProperty(leftOperand.Operand.Key);
        // Options can refuse the change; see CanChangePropertyForOption.
        if (leftOperandObject is Option option && !CanChangePropertyForOption(option, leftProperty))
        {
            return;
        }
        SetValue(expression, templateInstanceIndex, leftOperand, leftOperandObject, rightValue, leftProperty, changeTracker);
    }

    /// <summary>
    /// A single pass in the sorted order: a rule whose condition depends on a value set by a later
    /// rule sees the value from before that rule ran in this pass.
    /// </summary>
    private void ExecuteConditionedActionsOnce()
    {
        DebuggingHelper.RecordLoopDebugInfo(_snapshot);

        foreach (var conditionedAction in _cachedConditionedActions)
        {
            var templateCount = FindTemplateCountForConditionedAction(conditionedAction);
            // A caller-supplied index overrides the per-template loop, so the rule runs exactly
            // once at that index.
            if(_fixTemplateInstanceIndex != null && templateCount != null)
                templateCount = null;
            if (templateCount != null)
            {
                // Example: a template count of 3 runs the rule for instance indexes 0, 1 and 2; a
                // count of 0 runs it not at all.
                for (var i = 0; i < templateCount; i++)
                {
                    ProtectedExecuteConditionedAction(conditionedAction, i);
                }
            }
            else
            {
                ProtectedExecuteConditionedAction(conditionedAction, _fixTemplateInstanceIndex);
            }
        }

        DebuggingHelper.RecordDeliveryElementsDebugInfo(ProductDefinitionGraph, _snapshot);
    }

    /// <summary>
    /// Only Group targets are handled, and copies are resolved including invisible ones, so hidden
    /// instances are reset as well.
    /// </summary>
    private void ExecuteInverseActionForTemplatesAndAditionalType(CacheExpression expression, int? templateInstanceIndex = null)
    {
        var leftOperand = expression.Operands.FirstOrDefault(op => op.Operand.Position == OperandPositions.Left);
        if (leftOperand == null)
        {
            return;
        }

        var leftOperandObject = GetOperandObjectForInverse(leftOperand.Operand, templateInstanceIndex);
        //return if leftOperandObject is no Group
        if (leftOperandObject is not Group)
        {
            return;
        }

        var leftProperty = leftOperandObject.GetType().GetProperty(leftOperand.Operand.Key);
        var defaultUserValue = ProcessorValueHelper.GetDefaultOrUserValue(leftOperandObject, leftProperty, ProductDefinitionGraph);
        // AdditionalType and ProductTypeInformations are rolled back to the user or default value.
        if (leftProperty.Name == "AdditionalType" || leftProperty.Name == "ProductTypeInformations")
        {
            ProcessorValueHelper.SetBusinessObjectValue(ProductDefinitionGraph, leftOperandObject, leftProperty.Name, defaultUserValue);
        }
        // A Count rollback also hides every clone this action expression created;
        // HandleExistingTemplateGroups makes the kept ones visible again when the action sets
        // Count.
        if (leftProperty.Name == "Count")
        {
            //Set default or UserValue to Existing Group
            ProcessorValueHelper.SetBusinessObjectValue(ProductDefinitionGraph, leftOperandObject, leftProperty.Name, defaultUserValue);
            HandleTemplateGroupByInverseAction(expression);
        }
    }


    private void ExecuteInverseActionsForTemplatesAndAdditionalType()
    {
        foreach (var conditionedAction in _cachedConditionedActions)
        {
            // The key is the first referenced element that has copies and is not a template Group;
            // its number of copies decides how many instance indexes are rolled back. Keys only
            // exist once the copy mapping has entries.
            var firstKey = FindKeysFromConditionedAction(conditionedAction)
                .FirstOrDefault(key => key is not Group || ((Group)key).Template == false);
            if (firstKey != null)
            {
                // Each index reaches GetCopiedObject, so instance i's copies get their rollback.
                for (var i = 0; i < _templateGroupsMappingList[firstKey].Count; i++)
                {
                    foreach (var expression in conditionedAction.ActionExpressions)
                    {
                        ExecuteInverseActionForTemplatesAndAditionalType(expression, i);
                    }
                }
            }
            else
            {
                // Rules without such a key are rolled back once with no instance index.
                foreach (var expression in conditionedAction.ActionExpressions)
                {
                    ExecuteInverseActionForTemplatesAndAditionalType(expression, null);
                }
            }
        }
    }

    private static Expression GetExpressionByLogicalOperator(Expression expression1, Expression expression2, CacheLogicalOperator logicalOperator)
    {
        // Nand and Nor join like And and Or here; their negation is applied once by the caller
        // after all operands are joined.
        var @operator = logicalOperator.LogicalOperator.Operator;
        switch (@operator)
        {
            case LogicalOperators.And:
                return Expression.AndAlso(expression1, expression2);
            case LogicalOperators.Or:
                return Expression.OrElse(expression1, expression2);
            case LogicalOperators.Nand:
                return Expression.AndAlso(expression1, expression2);
            case LogicalOperators.Nor:
                return Expression.OrElse(expression1, expression2);
            case LogicalOperators.Not:
                // Not keeps only the accumulated expression and drops the second one.
                return Expression.Not(expression1);
            default:
                throw new InvalidOperationException(logicalOperator.LogicalOperator.Operator.ToString());
        }
    }

    private object GetOperationValue(CacheExpression expression,
        List<CacheOperand> leftOperands,
        IEnumerable<CacheOperand> rightOperands,
        int? templateInstanceIndex)
    {
        var actionExpression = expression.Expression as ActionExpression;
        // MlfbModifier produces a string; every other operator is folded as doubles and formatted
        // invariantly, so 2.5 becomes "2.5" regardless of the current culture.
        if (actionExpression?.Operator == ActionOperators.MlfbModifier)
        {
            return GetOperationValueAsString(actionExpression, leftOperands, rightOperands, templateInstanceIndex);
        }

        return GetOperationValueAsDouble(actionExpression, rightOperands, templateInstanceIndex).ToString(CultureInfo.InvariantCulture);
    }

    private double GetOperationValueAsDouble(
        ActionExpression actionExpression,
        IEnumerable<CacheOperand> rightOperands,
        int? templateInstanceIndex)
    {
        double? result = null;
        // Folds right operands left to right, the first value being taken as is; Substruction over
        // 10, 3 and 2 gives (10 - 3) - 2 = 5.
        foreach (var rightOperand in rightOperands)
        {
            var value = GetOperandValue(rightOperand.Operand, templateInstanceIndex);

            // Any operand that is not a number aborts the whole rule with an ArithmeticException.
            if (!DoubleValueHelper.IsDouble(value))
            {
                throw new ArithmeticException($"'{value}' is not a number and cannot be used in an {actionExpression?.GetOperator().ToString() ?? string.Empty} expression");
            }
            var parsedValue = DoubleValueHelper.ParseToDouble(value);
            if (result == null)
            {
                result = parsedValue;
                continue;
            }

            if (actionExpression == null)
            {
                continue; // this should never happen
            }

            switch (actionExpression.Operator)
            {
                case ActionOperators.Addition:
                    result += parsedValue;
                    break;
                case ActionOperators.Substruction:
                    result -= parsedValue;
                    break;
                case ActionOperators.Division:
                    // Division and Modulo follow double arithmetic, so a zero divisor gives
                    // Infinity or NaN instead of throwing.
                    result /= parsedValue;
                    break;
                case ActionOperators.Multiplication:
                    result *= parsedValue;
                    break;
                case ActionOperators.Modulo:
                    result %= parsedValue;
                    break;
                default:
                    throw new NotSupportedException("Unsupported ActionExpression value.");
            }
        }

        // No right operands at all gives 0.
        return result ?? 0;
    }

    private string GetOperationValueAsString(
        ActionExpression actionExpression,
        List<CacheOperand> leftOperands,
        IEnumerable<CacheOperand> rightOperands,
        int? templateInstanceIndex)
    {
        if (actionExpression.Operator == ActionOperators.MlfbModifier)
        {
            return GetValueForModifiedMlfb(leftOperands, rightOperands, templateInstanceIndex);
        }

        // Any other operator returns the first right constant unchanged.
        return rightOperands.First().Operand.ConstantValue;
    }

    private string GetValueForModifiedMlfb(List<CacheOperand> leftOperands, IEnumerable<CacheOperand> rightOperands, int? templateInstanceIndex)
    {
        // Operand counts, index type, character presence and the article target are all checked
        // before anything is read from the graph.
        if (leftOperands.Count != 1)
        {
            throw new ArgumentException($"Exactly one left operand required for {nameof(ActionOperators.MlfbModifier)} operator");
        }

        var rightOperandList = rightOperands.Select(cop => cop.Operand).ToList();
        if (rightOperandList.Count != 2)
        {
            throw new ArgumentException($"Exactly two arguments required for {nameof(ActionOperators.MlfbModifier)} operator");
        }

        // The helper picks which of the two right operands is the index and which is the
        // character, so their order in the list does not decide the roles.
        var indexOperand = ConditionedActionHelper.GetMlfbSetterOperandForMlfbIndex(rightOperandList);
        var indexValue = GetOperandValue(indexOperand, templateInstanceIndex);
        if (!IntegerValueHelper.IsInteger(indexValue))
        {
            throw new ArgumentException($"First operand for {nameof(ActionOperators.MlfbModifier)} operator must be an integer");
        }

        var characterOperand = ConditionedActionHelper.GetMlfbSetterOperandForCharacter(rightOperandList);
        var characterValue = GetOperandValue(characterOperand, templateInstanceIndex) as string;

        if (string.IsNullOrEmpty(characterValue))
        {
            throw new ArgumentException($"Second operand for {nameof(ActionOperators.MlfbModifier)} operator must be a character");
        }

        var article = leftOperands.First().Operand.Target as Article.Article;
        if (article == null)
        {
            throw new ArgumentException($"Left operand must be an {nameof(Article)} for {nameof(ActionOperators.MlfbModifier)} operator");
        }

        var index = IntegerValueHelper.ParseToInt(indexValue);
        // The index is checked against the article's Mlfb length, while the replacement is applied
        // to the left operand's current value.
        if (index >= article.Mlfb.Length)
        {
            throw new IndexOutOfRangeException("Invalid index " + index + " for MLFB " + article.Mlfb);
        }

        var leftValue = GetOperandValue(leftOperands.First().Operand, templateInstanceIndex) as string;
        if (!string.IsNullOrEmpty(leftValue))
        {
            // Only the first character of the character value is passed to Replace, so "xy"
            // contributes only "x"; an empty current value yields an empty string.
            return leftValue.Replace(index, characterValue.Substring(0, 1));
        }

        return string.Empty;
    }

    private object GetRightValue(CacheExpression expression, int? templateInstanceIndex)
    {
        // Operands are split by position: with exactly one right-position operand its value is
        // used directly; with more, the right-position operands are folded by GetOperationValue
        // together with the left-position operands; with none the result is null.
        object rightValue = null;
        var rightOperand = expression.Operands.Where(op => op.Operand.Position == OperandPositions.Left).ToList();
        var leftOperand = expression.Operands.Where(op => op.Operand.Position == OperandPositions.Right).ToList();
        if (leftOperand.Count == 1)
        {
            // A ProductInformationOperand produces a tuple of value, additional type and optional
            // index instead of a plain value.
            if (leftOperand.First().Operand is ProductInformationOperand productInformationOperand)
            {
                rightValue = GetProductInformationOperandValue(templateInstanceIndex, productInformationOperand);
            }
            else
            {
                rightValue = GetOperandValue(leftOperand.First().Operand, templateInstanceIndex);
                // Rounding operators only apply to a single numeric right operand.
                rightValue = TryToApplyRoundOperator(rightValue, expression);
            }
        }
        else if (leftOperand.Count > 1)
        {
            rightValue = GetOperationValue(expression, rightOperand, leftOperand, templateInstanceIndex)
                    .ToString();
        }

        return rightValue;
    }

    private int GetSumOfAllCounts(CacheOperand leftOperand)
    {
        // Targets other than ArticleOptionValue contribute 0.
        var articleOptionValue = leftOperand.Operand.Target as ArticleOptionValue;
        if (articleOptionValue == null)
        {
            return 0;
        }

        var sumValue = GetSumOfCounts(articleOptionValue);

        // An element without template copies counts only itself; one with copies adds the sums of
        // every copy that is an ArticleOptionValue.
        if (!_templateGroupsMappingList.ContainsKey(articleOptionValue))
            return sumValue;

        var otherArticleOptionValues = _templateGroupsMappingList[articleOptionValue].OfType<ArticleOptionValue>();
        sumValue += otherArticleOptionValues.Sum(aov => GetSumOfCounts(aov));
        return sumValue;
    }

    private int GetSumOfCounts(ArticleOptionValue articleOptionValue)
    {
        // Sums the shared incoming count associations whose target is this very value.
        return ProductDefinitionGraph.GetIncomingAssociations<CountAssociation>(articleOptionValue, AggregationType.Shared)
            .Where(association => association.Target as ArticleOptionValue == articleOptionValue)
            .Sum(operand => operand.Count);
    }

    private object HandleArticleCountByExecuteAction(CountAssociation countAssociation, object value, CacheExpression expression, int? templateInstanceIndex)
    {
        if (countAssociation == null)
        {
            return null;
        }

        // Example: instance 1 writes key "TemplateCount_1". An existing key returns its old value
        // for change tracking, while a new key returns null.
        var key = ArticleTemplateCountName + "_" + templateInstanceIndex;
        object oldValue = null;
        if (countAssociation.ContainsKey(key))
        {
            oldValue = countAssociation.GetProperty(key);
            countAssociation.SetProperty(key, value.ToString(), true);
        }
        else
        {
            countAssociation.AddProperty(key, value.ToString());
        }

        // The expression is remembered once so HandleArticleAssociations folds its staged values
        // at the end of Process.
        if (!_articleCountExpressions.Contains(expression))
        {
            _articleCountExpressions.Add(expression);
        }

        return oldValue;
    }

    private void HandleTemplateGroupByInverseAction(CacheExpression expression)
    {
        // Nothing happens when the expression is not an action or created no clones.
        if (expression.Expression is not ActionExpression actionExpression || !_rootGroupCache.ContainsKey(actionExpression))
            return;
        
        foreach (var group in _rootGroupCache[actionExpression])
        {
            ProcessorValueHelper.SetBusinessObjectValue(ProductDefinitionGraph, group, "Visible", false);
        }
    }

    private static bool HaveToClearSubItems(IProductDefinitionGraph productDefinitionGraph)
    {
        // Family level reads the flag from the product definition, every other level reads it from
        // the selected product type.
        return productDefinitionGraph.ProductLevel == ProductLevels.ProductFamily
               ? productDefinitionGraph.GetProductDefinition().ClearSubItemsOnChange
               : productDefinitionGraph.GetSelectedProductType().ClearSubItemsOnChange;
    }

    private static bool IsLinqExpressionNull(Expression left)
    {
        return left is ConstantExpression constantExpression && ProcessorValueHelper.IsValueNull(constantExpression.Value);
    }

    private bool CanChangePropertyForOption(Option option, PropertyInfo property)
    {
        // Options inside a template group structure are never changed by actions.
        if (ProductDefinitionGraph.IsPartOfTemplateGroupStructure(option))
        {
            return false;
        }

        // Otherwise changes go through for internal options, for the Visible property itself, or
        // for visible options.
        return option.Internal || property.Name == "Visible" || option.Visible; //Cannot change other properties on InvisibleOptions or DefaultValue
    }

    private Expression OperandToConstantExpression(CacheOperand caOperand, int? templateInstanceIndex)
    {
        var operandObject = GetOperandValue(caOperand.Operand, templateInstanceIndex);
        // Invisible operands are swapped for their invisible value before parsing, so conditions
        // on hidden options see that value rather than the stored one.
        if (!IsOperandObjectVisible(caOperand.Operand, templateInstanceIndex))
        {
            ProcessorValueHelper.SetValueToInvisibleValue(ref operandObject, caOperand);
        }

        // The constant is typed with the runtime type of the parsed value, which decides what LINQ
        // comparison applies.
        object value = DoubleValueHelper.TryParseValueToDouble(operandObject);
        return Expression.Constant(value, value.GetType());
    }

    public void Process(InputElement editedElement = null)
    {
        // Uses the default mapping mode and discards the debug snapshot.
        Process(editedElement, out _);
    }

    /// <summary>
    /// The order of steps matters: stale template copies are pruned before any lookup, recorded
    /// counts are undone and everything is reset before rules run, so each run starts from user or
    /// default values instead of the previous run's results. The cleanup in finally also runs when
    /// a rule throws.
    /// </summary>
    public void Process(InputElement editedElement, out DebugSnapshot debugSnapshot, MappingMode mappingMode = MappingMode.MappingSource | MappingMode.Family,int? indexFromOutside = null)
    {
        // Prepare debug snapshot
        if (IsSnapshotRecordingEnabled)
        {
            // Without an edited element the snapshot is anchored at the first root InputElement of
            // the graph.
            _snapshot = new DebugSnapshot(editedElement ?? ProductDefinitionGraph.GetRootNodesOfType<InputElement>().First());
        }
        _fixTemplateInstanceIndex = indexFromOutside;

        // Rules are re-sorted only when the mapping mode differs or the cache was emptied, for
        // example by Update or Reset.
        if (_currentMappingMode != mappingMode || _cachedConditionedActions.Count == 0)
        {
            _cachedConditionedActions.Clear();
            _cachedConditionedActions.AddRange(GetConditionedActions(mappingMode));
            _currentMappingMode = mappingMode;
        }


        if (HaveToClearSubItems(ProductDefinitionGraph))
        {
            // When the flag is set, the group of the edited element is set back to default values
            // before anything else runs.
            ProcessorValueHelper.SetDefaultValuesForGroupOfEditedElement(ProductDefinitionGraph, editedElement);
        }

        ClearTemplateObjectsCache();
        ClearArticleOptionValueCountAssociations();

        ResetToUserOrDefault();
        ExecuteInverseActionsForTemplatesAndAdditionalType();
        try
        {
            ExecuteConditionedActionsOnce();
        }
        catch (RecursiveConditionsException rce)
        {
            GLog.Warning(this, rce, "Recursive Conditions Exception occurred");
            // Rethrown as a new exception carrying only the message, after logging the original.
            throw new RecursiveConditionsException(rce.Message);
        }
        finally
        {
            // Order within cleanup: invisible options get defaults, then invisible article counts
            // are zeroed, then staged per-instance counts are folded, so zeroed staged values add
            // nothing to Count.
            ClearInvisibleValues();
            ClearInvisibleCountAssociations();
            HandleArticleAssociations();

            // The caller's index applies to this call only.
            _fixTemplateInstanceIndex = null;

            // A deep copy of the template mapping is attached to the snapshot before it is handed
            // out and the field is cleared.
            _snapshot?.TemplateGroupMappingDeepCopy(_templateGroupsMappingList);
            debugSnapshot = _snapshot;
            _snapshot = null;
        }
    }

    private void ResetToUserOrDefault()
    {
        // Count associations, elements, articles and prices are rolled back to user or default
        // state in this order.
        ResetCountAssociations();
        ResetProductDefinitionElements();
        ResetArticles();
        ResetPrices();
    }

    private void ResetPrices()
    {
        ProductDefinitionGraph.Nodes.OfType<Price>().ForEach(price =>
        {
            // The current price is restored from the base price on every run, so price actions
            // never accumulate across runs.
            price.CurrentPriceCents = price.PriceCents;
        });
    }

    private void ResetArticles()
    {
        foreach (var article in ProductDefinitionGraph.Nodes.OfType<Article.Article>())
        {
            article.ResetToUserOrDefault();
        }
    }

    private void ResetProductDefinitionElements()
    {
        foreach (var element in ProductDefinitionGraph.Nodes.OfType<ProductDefinitionElement>())
        {
            element.ResetToUserOrDefault();
        }
    }

    private void ResetCountAssociations()
    {
        foreach (var association in ProductDefinitionGraph.Edges.OfType<CountAssociation>())
        {
            association.ResetToUserOrDefault();
        }
    }

    private void ProtectedExecuteConditionedAction(CacheConditionedAction conditionedAction, int? templateInstanceIndex = null)
    {
        // Any exception from evaluation or execution is wrapped with the rule's name and the rule
        // itself attached.
        try
        {
            ValidateAndExecuteConditionedAction(conditionedAction, templateInstanceIndex);
        }
        catch (Exception e)
        {
            throw new ConditionedActionProcessingException(
                    "An error occurred while processing the following ConditionedAction:\n " +
                    "\"" + conditionedAction.ConditionedAction.Name + "\"" +
                    "\n\n\nInner Exception:" + "\n " + e.Message, e, conditionedAction.ConditionedAction);
        }
    }

    private void SetValue(CacheExpression expression, int? templateInstanceIndex, CacheOperand leftOperand, IGraphElement leftOperandObject, object rightValue,
        PropertyInfo leftProperty, ActionExpressionChangeTracker changeTracker)
    {
        // Dispatch order: property filter, regex filter, article option value Count, staged
        // article count, then generic property. The filter branches cast the target to
        // ArticleOption and throw otherwise.
        if (expression.Expression.GetOperator() is ActionOperators.FilterByProperty)
        {
            _articleOptionFilter.FilterByProperty(changeTracker, expression.Expression, (ArticleOption)leftOperandObject, leftOperand.Operand.Key, rightValue);
            return;
        }
        if (expression.Expression.GetOperator() is ActionOperators.FilterByRegex)
        {
            _articleOptionFilter.FilterByRegex(changeTracker, expression.Expression, (ArticleOption)leftOperandObject , leftOperand.Operand.Key, rightValue);
            return;
        }

        if (leftOperandObject is ArticleOptionValue && leftOperand.Operand.Key == "Count")
        {
            SetValueForArticleOptionValue(leftOperand, (ArticleOptionValue)leftOperandObject, rightValue, changeTracker);
            return;
        }

        // A null index fails the >= 0 test, so article counts outside template runs go through the
        // generic setter.
        if (leftOperand.Operand.Target is Article.Article && leftOperandObject is CountAssociation && templateInstanceIndex >= 0)
        {
            SetCountForArticle(expression, templateInstanceIndex, leftOperandObject, rightValue, leftProperty, changeTracker);
            return;
        }

        SetValueForGenericProperty(expression, leftOperandObject, rightValue, leftProperty, changeTracker);
    }

    private void SetValueForGenericProperty(CacheExpression expression, IGraphElement leftOperandObject, object rightValue, PropertyInfo leftProperty,
        ActionExpressionChangeTracker changeTracker)
    {
        // Mismatched non-generic types are converted from the value's string form, for example "3"
        // to an int property; generic types such as Nullable are passed through unchanged.
        if (leftProperty.PropertyType != rightValue.GetType() &&
            !leftProperty.PropertyType.IsGenericType)
        {
            rightValue = TypeDescriptor.GetConverter(leftProperty.PropertyType).ConvertFrom(rightValue.ToString());
        }

        // Pre and post values are captured as strings so the tracker can compare them.
        var preValue = leftProperty.GetValue(leftOperandObject, null).ToString();

        // MappintItSelf mode is forwarded to the setter as a flag.
        var mappingVal = _currentMappingMode.HasFlag(MappingMode.MappintItSelf);
        ProcessorValueHelper.SetBusinessObjectValue(ProductDefinitionGraph, leftOperandObject, leftProperty.Name, rightValue, mappingVal);
        var postValue = leftProperty.GetValue(leftOperandObject, null).ToString();

        if (leftOperandObject is Group && leftProperty.Name == "Count")
        {
            // A change to the number of group instances may incur a copy of the group's sub graphs
            CreateInstancesForTemplateGroup(leftOperandObject as Group, expression.Expression as ActionExpression);
        }
        // The change is registered only after template instances have been adjusted.
        changeTracker.RegisterChange(leftOperandObject, leftProperty.Name, preValue, postValue);
    }

    private void SetCountForArticle(CacheExpression expression, int? templateInstanceIndex, IGraphElement leftOperandObject, object rightValue, PropertyInfo leftProperty,
        ActionExpressionChangeTracker changeTracker)
    {
        // The staged value is stored as a string; the old staged value becomes the tracked
        // pre-value.
        var oldValue = HandleArticleCountByExecuteAction(leftOperandObject as CountAssociation, rightValue, expression, templateInstanceIndex);
        var postValue = rightValue?.ToString();
        var preValue = oldValue?.ToString();
        changeTracker.RegisterChange(leftOperandObject, leftProperty.Name, preValue, postValue);
    }

    private void SetValueForArticleOptionValue(CacheOperand leftOperand, ArticleOptionValue articleOptionValue, object rightValue, ActionExpressionChangeTracker changeTracker)
    {
        var operand = leftOperand.Operand;
        // Both the new value and the current count are parsed as integers; equal values leave the
        // graph untouched.
        if (int.Parse(rightValue.ToString(), CultureInfo.InvariantCulture) == operand.Count)
        {
            //Nothing to change; Count in Graph is already set to value
            return;
        }

        // The article association changes by the difference of the sums over all copies. Example:
        // sum 4, operand changes from 1 to 3, new sum 6, so the article association grows by 2.
        var count = GetSumOfAllCounts(leftOperand);

        operand.Count = int.Parse(rightValue.ToString(), CultureInfo.InvariantCulture);

        if (!_currentMappingMode.HasFlag(MappingMode.MappintItSelf))
        {
            // Recorded so the next Process can subtract this contribution again; MappintItSelf
            // writes are not recorded.
            _articleOptionValueCountAssociations.Add(operand);
        }

        var newCount = GetSumOfAllCounts(leftOperand);

        var countAssociation = ProductDefinitionGraph.GetArticleAssociation(articleOptionValue);
        var preValue = countAssociation.Count.ToString(CultureInfo.InvariantCulture);
        countAssociation.Count += newCount - count;
        var postValue = countAssociation.Count.ToString(CultureInfo.InvariantCulture);
        changeTracker.RegisterChange(countAssociation, "Count", preValue, postValue);
    }

    /// <summary>
    /// Only action expressions with a numeric value are rounded; any other operator returns the
    /// value unchanged.
    /// </summary>
    private static object TryToApplyRoundOperator(object value, CacheExpression expression)
    {
        // A round operator must have a ConditionedActionExpression, DoubleValueOperand
        if (expression.Expression is not ActionExpression || !DoubleValueHelper.IsDouble(value))
        {
            return value;
        }

        var parsedValue = DoubleValueHelper.ParseToDouble(value);
        return ((ActionExpression)expression.Expression).Operator switch
        {
            ActionOperators.RoundDown => Math.Floor(parsedValue),
            ActionOperators.RoundToNearest => Math.Round(parsedValue),
            ActionOperators.RoundUp => Math.Ceiling(parsedValue),
            _ => value
        };
    }

    public void Update(IProductDefinitionGraph productDefinitionGraph)
    {
        // The same graph instance changes nothing, so the cached rules stay valid.
        if (ProductDefinitionGraph == productDefinitionGraph)
        {
            return;
        }
        ProductDefinitionGraph = productDefinitionGraph;
        // A new graph needs a new filter and a fresh rule cache; the template caches are kept.
        _articleOptionFilter = new ArticleOptionFilter(ProductDefinitionGraph, _baseProductService);
        _cachedConditionedActions.Clear();
    }

    private void ValidateAndExecuteConditionedAction(CacheConditionedAction conditionedAction, int? templateInstanceIndex)
    {
        // Debug info is null when recording is off, which the helpers and the final check below
        // handle.
        var caDebugInfo = DebuggingHelper.RecordConditionedActionDebugInfo(_snapshot, conditionedAction.ConditionedAction, templateInstanceIndex);

        var validateCondition = ValidateCondition(conditionedAction.RootLogicalOperator, caDebugInfo, templateInstanceIndex);
        ConditionedActionEvaluated?.Invoke(conditionedAction.ConditionedAction, validateCondition);
        if (!validateCondition || conditionedAction.ActionExpressions.Count <= 0)
        {
            return;
        }
        // Actions run in ascending Sorting order and share one change tracker, so the recorded
        // change flag covers the whole rule.
        var actionExpressions = conditionedAction.ActionExpressions.OrderBy(actionExpression => actionExpression.Expression.Sorting);
        var changeTracker = new ActionExpressionChangeTracker();
        foreach (var actionExpression in actionExpressions)
        {
            ExecuteAction(actionExpression, templateInstanceIndex, changeTracker);
        }

        var didChangeValues = changeTracker.HasChanges();

        if (caDebugInfo == null) return;
        caDebugInfo.WasExecuted = true;
        caDebugInfo.DidChangeValue = didChangeValues;
    }

    private bool ValidateCondition(CacheLogicalOperator logicalOperator, ConditionedActionDebugInfo caDebugInfo = null, int? templateInstanceIndex = null)
    {
        // The expression is compiled and invoked on every evaluation; its operands were read as
        // constants while building it.
        var rightSideIsNotNull = ConditionExpressionsAsLinqExpression(logicalOperator, templateInstanceIndex, caDebugInfo);
        if (rightSideIsNotNull == null)
        {
            return true;
        }

        return (bool)Expression.Lambda(rightSideIsNotNull).Compile().DynamicInvoke();
    }

    // We need to remove all template elements from the dictionary that
    // have been removed from the graph. This prevents exceptions or unwanted values when
    // searching for valued in graph elements
    public void ClearTemplateObjectsCache()
    {
        // Stale entries are collected first and removed afterwards, because removing from a
        // dictionary or list while enumerating it throws. Keys left with no copies are dropped
        // entirely.
        var mappingListKeyConnectionList = new List<Tuple<InputElement, InputElement>>();
        foreach (var kvp in _templateGroupsMappingList)
        {
            foreach (var templateObject in kvp.Value)
            {
                if (!ProductDefinitionGraph.ExistsNode(templateObject))
                {
                    mappingListKeyConnectionList.Add(new Tuple<InputElement, InputElement>(kvp.Key, templateObject));
                }
            }
        }
        foreach (var tuple in mappingListKeyConnectionList)
        {
            _templateGroupsMappingList[tuple.Item1].Remove(tuple.Item2);
            if (_templateGroupsMappingList[tuple.Item1].Count == 0)
            {
                _templateGroupsMappingList.Remove(tuple.Item1);
            }
        }

        // Same pruning for the cloned root groups per action expression.
        var rootListKeyValueList = new List<KeyValuePair<ActionExpression, Group>>();
        foreach (var kvp in _rootGroupCache)
        {
            foreach (var templateObject in kvp.Value)
            {
                if (!ProductDefinitionGraph.ExistsNode(templateObject))
                {
                    rootListKeyValueList.Add(new KeyValuePair<ActionExpression, Group>(kvp.Key, templateObject));
                }
            }
        }
        foreach (var kvPair in rootListKeyValueList)
        {
            _rootGroupCache[kvPair.Key].Remove(kvPair.Value);
            if (_rootGroupCache[kvPair.Key].Count == 0)
            {
                _rootGroupCache.Remove(kvPair.Key);
            }
        }
    }

    private bool CurrentMappingModeIsOfMode(MappingMode mappingMode)
    {
        return _currentMappingMode.HasFlag(mappingMode);
    }

    private IEnumerable<CacheConditionedAction> GetConditionedActions(MappingMode processorMappingMode)
    {
        // Computed once and handed to every cached rule when it is built.
        var hasTemplateGroups = ProductDefinitionGraph.GetInputElements<Group>().Any(g => g.Template);
        return ConditionedActionSortingHelper.Sort(ProductDefinitionGraph, processorMappingMode)
            .Select(conditionedAction => new CacheConditionedAction(ProductDefinitionGraph, conditionedAction, hasTemplateGroups))
            .ToList();
    }

    public IGraphElement GetCopiedObject(InputElement operandObject, bool returnInvisibleObjects, int? templateInstanceIndex)
    {
        // A null or negative index, or an element without copies, resolves to the element itself.
        if (templateInstanceIndex >= 0 && _templateGroupsMappingList.ContainsKey(operandObject))
        {
            var filteredOperandObjectCopies = GetFilteredOperandObjectCopies(operandObject, returnInvisibleObjects);

            // Example: 3 copies of which 1 is hidden, invisible ones excluded, index 2: only 2
            // visible copies exist, so the original element is kept, or the last visible copy in
            // MappintItSelf mode.
            if (filteredOperandObjectCopies.Count > templateInstanceIndex)
            {
                operandObject = filteredOperandObjectCopies[templateInstanceIndex.GetValueOrDefault()];
            }

            if (CurrentMappingModeIsOfMode(MappingMode.MappintItSelf) && filteredOperandObjectCopies.Count <= templateInstanceIndex && filteredOperandObjectCopies.Count > 0)
            {
                operandObject = filteredOperandObjectCopies[^1];
            }
        }

        return operandObject;
    }

    public Dictionary<IXNode, GraphElementInstanceId> GetCopiedElementToTemplateGroupElementIndexMap()
    {
        // Maps every copy to its template element and its position in the copy list, which is its
        // instance index.
        var result = new Dictionary<IXNode, GraphElementInstanceId>();
        foreach (var templateGroupsMappingEntry in _templateGroupsMappingList)
        {
            var indexCounter = 0;
            foreach (var templateGroupsMappingValue in templateGroupsMappingEntry.Value)
            {
                result[templateGroupsMappingValue] = new GraphElementInstanceId(templateGroupsMappingEntry.Key, indexCounter);
                indexCounter++;
            }
        }

        return result;
    }

    private List<InputElement> GetFilteredOperandObjectCopies(InputElement operandObject, bool returnInvisibleObjects)
    {
        // With invisible objects requested the stored list itself is returned, not a copy.
        var operandObjectCopies = _templateGroupsMappingList[operandObject];
        if (returnInvisibleObjects)
        {
            return operandObjectCopies;
        }

        var filteredOperandObjectCopies = new List<InputElement>();
        foreach (var operandObjectCopy in operandObjectCopies)
        {
            // Each copy is kept only when the copied group it belongs to is visible; a copy
            // without such a group throws.
            var copiedTemplateGroup = ProductDefinitionGraph.GetCopiedTemplateGroup(operandObjectCopy);
            if (copiedTemplateGroup == null)
            {
                throw new NullReferenceException("A copied template group is always a part of a Group. Group can't be null.");
            }

            if (copiedTemplateGroup.Visible)
            {
                filteredOperandObjectCopies.Add(operandObjectCopy);
            }
        }

        return filteredOperandObjectCopies;
    }

    private IGraphElement GetOperandObject(Operand operand, int? templateInstanceIndex)
    {
        // For article targets the Count key resolves to the operand itself, which serves as the
        // CountAssociation; other keys resolve to the article.
        if (operand.Target is Article.Article)
        {
            if (operand.Key == "Count")
            {
                // Count is a property of CountAssociation
                return operand;
            }

            return operand.Target;
        }

        // Structure Values
        IGraphElement operandObject = operand.Target;

        if (operandObject is InputElement operandInputElement)
        {
            if (operand is TemplateInstanceIndexOperand tio)
            {
                // A fixed index from the caller and a different index for this operand cannot both
                // apply.
                if (_fixTemplateInstanceIndex != null && templateInstanceIndex != _fixTemplateInstanceIndex)
                { 
                    throw new ArgumentException("A conflict occurred when setting the index. The conflict is between the MappingIndex and the ConditionedActionIndex.");
                }

                // An operand bound to its own instance index overrides the index of the run.
                templateInstanceIndex = (operand as TemplateInstanceIndexOperand)?.TemplateInstanceIndex;
            }

            // Copies are resolved with invisible ones excluded.
            operandObject = GetCopiedObject(operandInputElement, false, templateInstanceIndex);
        }

        return operandObject;
    }
    
    private IGraphElement GetOperandObjectForInverse(Operand operand, int? templateInstanceIndex)
    {
        // Unlike GetOperandObject, every key on an article target resolves to the operand, and
        // input elements resolve including invisible copies.
        IGraphElement operandObject = operand.Target;

        if (operandObject is Article.Article)
        {
            operandObject = operand;
        }
        else if (operandObject is InputElement operandInputElement)
        {
            operandObject = GetCopiedObject(operandInputElement, true, templateInstanceIndex);
        }

        return operandObject;
    }

    private object GetOperandValue(Operand operand, int? templateInstanceIndex)
    {
        // Cases
        // 1. Article Connections only with Constant Values
        if (operand is CountArticlesOperand)
        {
            // The operand's constant is used as a regex over article Mlfb values; the operand
            // object must be an ArticleOption.
            var regex = new Regex(operand.ConstantValue);
            if (GetOperandObject(operand, templateInstanceIndex) is not ArticleOption aoPoison)
            {
                throw new ArgumentException("A CountArticlesOperand must have an ArticleOption as Operand Object.");
            }

            // For each ordered (article, node) pair whose Mlfb matches, sums the node's
            // CountAssociation edges that target that article; no match gives 0.
            return ProductDefinitionGraph.GetOrderedArticles(aoPoison).Where(a => regex.IsMatch(a.Item1.Mlfb)).SelectMany(a => a.Item2.Edges.OfType<CountAssociation>().Where(e => e.Target as Article.Article == a.Item1).Select(e => e.Count)).DefaultIfEmpty(0).Sum();
        }
        // 2. ConstantValues without realtions
        if (operand.Target == operand.Source)
        {
            // An operand whose source and target are the same object carries a plain constant.
            return operand.ConstantValue;
        }

        var operandObject = GetOperandObject(operand, templateInstanceIndex);
        // A property named by the key is read directly through reflection.
        var propertyInfo = operandObject.GetType().GetProperty(operand.Key);
        if (null != propertyInfo)
        {
            return propertyInfo.GetValue(operandObject, null);
        }

        // A "Value.X" key on a single-selection list option with exactly one selected value reads
        // property X of that value; "Value." is 6 characters, hence Substring(6).
        if (operand.Key.StartsWith("Value.") && operandObject is ListOptionBase listOption)
        {
            if (listOption.IsSingleSelection() && listOption.Value.ListValue.Count == 1)
            {
                return listOption.Value.ListValue[0].GetProperty(operand.Key.Substring(6));
            }
        }
        // Any other key aborts with the rule that owns the operand attached.
        var conditionedAction = ProductDefinitionGraph.GetConditionedAction(operand.Source as Model.ConditionedActions.Expression);
        throw new ConditionedActionProcessingException($"Could not get OperandValue for key {operand.Key}.", null, conditionedAction);
    }

    private object GetProductInformationOperandValue(int? templateInstanceIndex, ProductInformationOperand productInformationOperand)
    {
        // The operand value is converted to an int through its string form.
        var value = Convert.ToInt32(GetOperandValue(productInformationOperand, templateInstanceIndex).ToString());
        var additionalType = productInformationOperand.AdditionalType;
        int? indexToSet = null;
        if (productInformationOperand.SetIndex)
        {
            // The instance index is included only when the operand asks for it.
            indexToSet = templateInstanceIndex;
        }

        return new Tuple<int, string, int?>(value, additionalType, indexToSet);
    }

    private void HandleArticleAssociations()
    {
        // Example: Count 1 with staged "2" for instance 0 and "3" for instance 1 becomes 1 + 2 + 3
        // = 6; Count is rolled back again by the next Process.
        foreach (var expression in _articleCountExpressions)
        {
            foreach (var operand in expression.Operands)
            {
                // Keys are collected during enumeration and removed afterwards, because the
                // property dictionary cannot be changed while it is being enumerated.
                var unwantedCounts = new List<string>();
                // Summarize all counts (modified by conditioned action) of the current CountAssociation
                foreach (var countProperty in operand.Operand.GetPropertyDictionary())
                {
                    if (!countProperty.Key.StartsWith(ArticleTemplateCountName))
                        continue;
                    var originalCount = operand.Operand.Count;
                    var templateCount = Convert.ToInt32(countProperty.Value);
                    templateCount = originalCount + templateCount;
                    operand.Operand.Count = templateCount;
                    unwantedCounts.Add(countProperty.Key);
                }

                // Remove all template count properties from the current CountAssociation afterwards
                foreach (var key in unwantedCounts)
                {
                    operand.Operand.RemoveProperty(key);
                }
            }
        }

        // Emptied so the next run only folds what it stages itself.
        _articleCountExpressions.Clear();
    }

    private bool IsOperandObjectVisible(Operand operand, int? templateInstanceIndex)
    {
        // Objects that are not product definition elements, plain constants, null targets and
        // internal options all count as visible.
        if (!(GetOperandObject(operand, templateInstanceIndex) is ProductDefinitionElement productDefinitionElement))
        {
            return true;
        }

        if (operand.Target == operand.Source || operand.Target == null)
        {
            return true;
        }

        if (productDefinitionElement is Option option && option.Internal)
        {
            return true;
        }

        return IsVisibleOrMapping(productDefinitionElement);
    }

    public bool IsOptionVisible(Option option)
    {
        // A null option counts as invisible and an internal option as always visible.
        if (option == null)
        {
            return false;
        }
        if (option.Internal)
        {
            return true;
        }
        return IsVisibleOrMapping(option);
    }

    private bool IsVisibleOrMapping(ProductDefinitionElement option)
    {
        // Reads as Mapping level OR (parent visible AND element visible), since && binds tighter
        // than ||; at Mapping level everything is visible.
        return ProductDefinitionGraph.ProductLevel == ProductLevels.Mapping || ProductDefinitionGraphHelper.IsParentVisible(ProductDefinitionGraph, option) && option.Visible;
    }

    private void AddGroupSubGraphs(IEnumerable<IXGraph> subGraphs, Group currentGroup, ActionExpression actionExpression)
    {
        // Each cloned subgraph is attached under the template group's parent through a new
        // DefaultAssociation and merged into the main graph.
        var parentGroup = ProductDefinitionGraph.GetParentGroup(currentGroup);
        foreach (var subGraph in subGraphs)
        {
            var actualSubGraph = subGraph;
            var graphNewRootNode = actualSubGraph.RootNodes.FirstOrDefault();
            var edge = new DefaultAssociation
            {
                Source = parentGroup,
                Target = graphNewRootNode
            };
            MergeTool.MergeAddLeftToRight(actualSubGraph, ProductDefinitionGraph, edge);
            // The mapping is updated first so the clone can be located among the template group's
            // copies.
            ConditionedActionHelper.UpdateTemplateGroupsMapping(ProductDefinitionGraph, actualSubGraph as Model.ProductDefinitionGraph,
                _templateGroupsMappingList);
            var clonedGroup = (_templateGroupsMappingList[currentGroup].ToList()
                .FirstOrDefault(n => n.Equals(graphNewRootNode))) as Group;
            if (clonedGroup == null)
            {
                throw new NullReferenceException("clonedGroup is no Group");
            }

            // The clone is marked non-template, cached under the action expression and registered
            // as a template subgroup; a root that cannot be found in the mapping throws.
            clonedGroup.Template = false;
            UpdateRootGroupCache(actionExpression, clonedGroup);
            ProductDefinitionGraph.AddTemplateSubGroups(currentGroup, clonedGroup);
        }
    }

    private void ClearTemplateGroups(int delta, List<Group> templateGroups)
    {
        // Called only with a positive delta. Each step removes the last instance and the last copy
        // from every mapping list, which assumes all copy lists grow in the same instance order.
        for (; delta != 0; delta--)
        {
            var last = templateGroups.Last();
            templateGroups.Remove(last);
            ProductDefinitionGraph.RemoveNode(last);
            var kvpTemp = new List<KeyValuePair<InputElement, List<InputElement>>>();
            foreach (var kvp in _templateGroupsMappingList)
            {
                if (kvp.Value.Count <= 0)
                    continue;
                kvp.Value.Remove(kvp.Value.Last());
                // Keys whose copy list becomes empty are dropped after the loop.
                if (!kvp.Value.Any())
                {
                    kvpTemp.Add(kvp);
                }
            }
            foreach (var kvp in kvpTemp)
            {
                _templateGroupsMappingList.Remove(kvp.Key);
            }
        }
    }

    private void CopyTemplateGroupAsSubGraph(Group currentGroup, int groupCount, ActionExpression actionExpression)
    {
        var factory = new ProductDefinitionGraphFactory(ProductDefinitionGraph.ProductLevel);
        // Numbering continues after the instances this action expression already created.
        var copiesCount = 0;
        if (_rootGroupCache.ContainsKey(actionExpression))
        {
            copiesCount = _rootGroupCache[actionExpression].Count;
        }
        var subGraph = factory.CreateGraph();
        // The template group's subgraph is collected without following TemplateAssociation edges.
        subGraph.AddObjectGraph(currentGroup, predicate: edge => edge is not TemplateAssociation);
        var subGraphs = CreateSubGraphsForTemplateGroupInstances(currentGroup, groupCount, copiesCount, factory, subGraph);
        AddGroupSubGraphs(subGraphs, currentGroup, actionExpression);
    }

    private void CreateInstancesForTemplateGroup(Group group, ActionExpression actionExpression)
    {
        if (group == null)
        {
            return;
        }

        // Non-template groups are ignored.
        if (!group.Template) return;
        
        // Existing clones are grown, shrunk or re-shown by the difference to the new Count.
        if (_rootGroupCache.ContainsKey(actionExpression))
        {
            HandleExistingTemplateGroups(group, actionExpression);
            return;
        }

        // With no clones cached, Count 0 removes every group created from the template, and a
        // positive Count creates that many instances; a negative Count does nothing.
        if (group.Count == 0)
        {
            var nodesToDelete = ProductDefinitionGraph.GetGroupsFromTemplate(group);
            ProductDefinitionGraph.RemoveNodes(nodesToDelete);
            return;
        }

        if (group.Count > 0)
        {
            CopyTemplateGroupAsSubGraph(group, group.Count, actionExpression);
        }
    }

    private IEnumerable<IXGraph> CreateSubGraphsForTemplateGroupInstances(
        Group currentGroup,
        int groupCount,
        int copiesCount,
        ProductDefinitionGraphFactory factory,
        IXGraph subGraph)
    {
        var subGraphs = new List<IXGraph>();
        for (var i = 0; i < groupCount; i++)
        {
            // Numbers instances uniquely: with 2 existing and 2 requested, the new ones get
            // numbers 3 and 4.
            copiesCount++;
            var graphElementMap = new Dictionary<IXNode, IXNode>();
            // Each instance is cloned from the same prototype subgraph and gets its own element
            // map.
            var clonedGraph = factory.CreateGraphFromPrototype(subGraph, graphElementMap, false);
            if (clonedGraph != null)
            {
                // Translated text elements are removed from the clone before anything else is set
                // on it.
                TranslatedTextElementHelper.RemoveTranslatedTextElementsInGraph(clonedGraph);
                
                // Only input elements enter the copy mapping.
                graphElementMap = graphElementMap.Where(kvp => kvp.Key is InputElement).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                var clonedGroup = clonedGraph.GetRootNodesOfType<Group>().FirstOrDefault();
                if (clonedGroup != null)
                {
                    clonedGroup.Template = false;
                }

                // The clone gets default values for the current mapping mode and then its name and
                // sub-group names.
                ProcessorValueHelper.SetDefaultValues(clonedGraph as Model.ProductDefinitionGraph, _currentMappingMode);
                ConditionedActionHelper.FillTemplateGroupsMapping(ProductDefinitionGraph, graphElementMap,
                    _templateGroupsMappingList);
                UpdateTemplateGroupInstanceName(clonedGroup, currentGroup.Name, copiesCount);
                foreach (var item in Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingNodes(clonedGraph, clonedGroup).Where(n => n is Group subGroup && subGroup != clonedGroup))
                {
                    if (item is not Group clonedSubGroup) continue;
                    // sub-sub-groups need to be updated *afterwards* in the template group mapping
                    // because the mapping (Group Template group to list of group instances) is initialized here for the sub groups
                    UpdateTemplateGroupInstanceName(clonedSubGroup, clonedSubGroup.Name, copiesCount);
                }
                // User values copied from the template are cleared so the new instance starts from
                // defaults.
                ResetUserValues(clonedGraph);
                subGraphs.Add(clonedGraph);
            }
        }
        return subGraphs;
    }

    private static void ResetUserValues(IXGraph clonedGraph)
    {
        // Clears user values for bool, number, text and stub graphic options.
        foreach (var option in clonedGraph.Nodes.OfType<OptionBool>())
            option.ResetUserValue();
        foreach (var option in clonedGraph.Nodes.OfType<OptionNumber>())
            option.ResetUserValue();
        foreach (var option in clonedGraph.Nodes.OfType<OptionText>())
            option.ResetUserValue();
        foreach (var option in clonedGraph.Nodes.OfType<OptionStubGraphic>())
            option.ResetUserValue();
    }

    private static IEnumerable<CacheExpression> FindConditionsFromLogicalOperator(CacheLogicalOperator lOperator)
    {
        // Flattens depth first: this node's conditions, then those of each nested operator in
        // order.
        var expressions = new List<CacheExpression>();
        expressions.AddRange(lOperator.ConditionExpressions);
        foreach (var operators in lOperator.LogicalOperators)
        {
            expressions.AddRange(FindConditionsFromLogicalOperator(operators));
        }

        return expressions;
    }

    private IEnumerable<InputElement> FindKeysFromConditionedAction(CacheConditionedAction conditionedAction)
    {
        var inputNodes = new List<InputElement>();
        // Without any template copies there can be no keys.
        if (!_templateGroupsMappingList.Any())
        {
            return inputNodes;
        }
        var conditions = FindConditionsFromLogicalOperator(conditionedAction.RootLogicalOperator);
        var expressions = conditionedAction.ActionExpressions;
        foreach (var condition in conditions)
        {
            inputNodes.AddRange(FindKeysFromExpression(condition));
        }

        foreach (var expression in expressions)
        {
            inputNodes.AddRange(FindKeysFromExpression(expression));
        }

        return inputNodes;
    }

    private IEnumerable<InputElement> FindKeysFromExpression(CacheExpression expression)
    {
        var templateKeys = new List<InputElement>();

        var operands = expression.Operands.Select(op => op.Operand).ToList();

        // Both the source and the target of an operand are added when they have copies, so one
        // operand can contribute two keys and keys can repeat.
        var sourceOperands = operands.Where(op => op.Source != null && _templateGroupsMappingList.ContainsKey(op.Source as InputElement));
        var targetOperands = operands.Where(op => op.Target != null && _templateGroupsMappingList.ContainsKey(op.Target as InputElement));

        templateKeys.AddRange(sourceOperands.Select(operand => operand.Source as InputElement));
        templateKeys.AddRange(targetOperands.Select(operand => operand.Target as InputElement));

        return templateKeys;
    }


    private static int? FindTemplateCountForConditionedAction(CacheConditionedAction conditionedAction)
    {
        int? templateCount;
        var conditionOperands = FindConditionsFromLogicalOperator(conditionedAction.RootLogicalOperator);
        // Conditions win over actions; a condition's count is returned even when it is 0, while
        // action counts are used only when greater than 0. A condition count of 0 therefore skips
        // the rule.
        foreach (var conditionOperand in conditionOperands)
        {
            templateCount = conditionOperand.TemplateCount;
            if (templateCount != null)
            {
                return templateCount;
            }
        }

        foreach (var actionExpression in conditionedAction.ActionExpressions)
        {
            templateCount = actionExpression.TemplateCount;
            if (templateCount != null && templateCount > 0)
            {
                return templateCount;
            }
        }

        return null;
    }

    private void HandleExistingTemplateGroups(Group group, ActionExpression actionExpression)
    {
        var currentObjectCopies = _rootGroupCache[actionExpression];

        // Example: 4 clones and Count 2 give delta 2, the last two are removed and the rest shown;
        // 1 clone and Count 3 give delta -2, the existing one is shown and two are copied.
        var delta = currentObjectCopies.Count - group.Count;

        if (delta > 0) //Remove Copies
        {
            ClearTemplateGroups(delta, currentObjectCopies);
            foreach (var templateGroup in currentObjectCopies)
            {
                // The kept clones are shown again because the inverse action hid them at the start
                // of the run.
                ProcessorValueHelper.SetBusinessObjectValue(ProductDefinitionGraph, templateGroup, "Visible", true);
            }
        }
        else if (delta < 0)
        {
            foreach (var templateGroup in currentObjectCopies)
            {
                ProcessorValueHelper.SetBusinessObjectValue(ProductDefinitionGraph, templateGroup, "Visible", true);
            }

            CopyTemplateGroupAsSubGraph(group, delta * -1, actionExpression);
        }
        else
        {
            foreach (var templateGroup in currentObjectCopies)
            {
                // An unchanged Count only re-shows the clones.
                ProcessorValueHelper.SetBusinessObjectValue(ProductDefinitionGraph, templateGroup, "Visible", true);
            }
        }
    }

    /// <summary>
    /// Removes all ProductDefinition elements from the graph that have been
    /// copied and added to supply the target of a DefaultAssociation owned by a
    /// Template Group subgraph. Also resets the ConditionedActionProcessors
    /// internal state.
    /// </summary>
    public void Reset()
    {
        // Every cached clone root is removed from the graph before the caches are emptied; the
        // mapping mode is kept.
        foreach (var kvp in _rootGroupCache)
        {
            ProductDefinitionGraph.RemoveNodes(kvp.Value);
        }

        _articleCountExpressions.Clear();
        _cachedConditionedActions.Clear();
        _rootGroupCache.Clear();
        _templateGroupsMappingList.Clear();
        // Recorded article option value counts are undone against the current graph.
        ClearArticleOptionValueCountAssociations();
    }

    public void ResetCurrentMappingMode()
    {
        // Forces the next Process to rebuild the rule cache.
        _currentMappingMode = MappingMode.None;
    }

    private void UpdateRootGroupCache(ActionExpression actionExpression, Group root)
    {
        // Clones are appended, so list order matches creation order.
        if (_rootGroupCache.ContainsKey(actionExpression))
        {
            _rootGroupCache[actionExpression].Add(root);
        }
        else
        {
            var newList = new List<Group> { root };
            _rootGroupCache.Add(actionExpression, newList);
        }
    }

    private static void UpdateTemplateGroupInstanceName(Group templateGroup, string currentGroupName, int copyCount)
    {
        // The instance number is appended to the given name with a fixed separator string.
        templateGroup.Name = currentGroupName + "#-;-#" + copyCount;
    }
}
