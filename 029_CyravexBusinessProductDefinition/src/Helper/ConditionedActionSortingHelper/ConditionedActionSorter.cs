/*
 * Orders the relevant conditioned actions of a product-definition graph by their data
 * dependencies. An action is relevant when it is not flagged DontExecute and its mapping mode is
 * contained in the sorter's mode. For each action, GetDependentConditionedActions collects the
 * operands it writes and sends each through GetOperandsDependentOn. That method picks a rule from
 * the operand's key and target type to find the operands affected by the write, then climbs from
 * their expressions to the conditioned actions that own them. These dependency sets and per-id
 * Marking objects feed a TopologicalSorter. Sort reuses a stored Sorting order once
 * SetSortingInGraph has written one; a detected cycle is rethrown with the names of the actions in
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyravex.Algorithms.TopologicalSort;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Helper.ConditionedActionSortingHelper
{
  /// <summary>
  /// An instance keeps state between calls: a lazily built SorterCache and a marking table keyed by
  /// action id, both tied to the graph given at construction.
  /// </summary>
  public class ConditionedActionSorter
  {
    #region Constructors

    /// <summary>
    /// Only stores its arguments; the cache is not built until first used.
    /// </summary>
    public ConditionedActionSorter(IProductDefinitionGraph graph, MappingMode mappingMode)
    {
      _graph       = graph;
      _mappingMode = mappingMode;
    }

    #endregion

    #region Properties

    private SorterCache Cache
    {
      get
      {
        // Built on first access from the same graph and reused for every later lookup by this
        // instance.
        return _cache ?? (_cache = new SorterCache(_graph));
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Visibility is recognised by the literal key "Visible", not by a nameof reference.
    /// </summary>
    private static bool AccessesVisibility(Operand operand)
    {
      return operand.Key == "Visible";
    }

    private IEnumerable<ActionExpression> GetActionExpressions(ConditionedAction conditionedAction)
    {
      // Follows only composition edges from the action, whereas GetConditionExpressions below
      // follows all aggregation types before keeping ConditionExpression nodes.
      return Search<IXGraph, IXNode, IXEdge>.BreathFirst
        .OutgoingNodes(_graph, conditionedAction, AggregationType.Composition).OfType<ActionExpression>();
    }

    private IEnumerable<Expression> GetConditionExpressions(ConditionedAction conditionedAction)
    {
      return Search<IXGraph, IXNode, IXEdge>.BreathFirst
        .OutgoingNodes(_graph, conditionedAction, AggregationType.All).OfType<ConditionExpression>();
    }

    /// <summary>
    /// The belonging condition to the action ist not treated as dependent.
    /// </summary>
    private IEnumerable<ConditionedAction> GetDependentConditionedActions(ConditionedAction conditionedAction)
    {
      // A self-dependent action is reported as depending on itself, so the topological sorter
      // receives an edge from the action back to itself.
      if (IsDependentOnItself(conditionedAction))
      {
        yield return conditionedAction;
      }

      var writeOperands = GetWriteOperands(conditionedAction).SelectMany(GetOperandsDependentOn);

      // The action itself is filtered out here because the self case is decided only by
      // IsDependentOnItself above.
      foreach (var parent in GetParentConditionedActions(writeOperands).Where(parent => parent != conditionedAction))
      {
        yield return parent;
      }
    }

    private IEnumerable<Expression> GetDependentExpressions(ActionExpression writeExpression)
    {
      // Keeps only the expression nodes that own the affected operands, so IsDependentOnItself can
      // intersect them with the action's condition expressions.
      return GetDependentOperands(writeExpression).Select(operand => operand.Source).OfType<Expression>();
    }

    private IEnumerable<Operand> GetDependentOperands(ActionExpression writeExpression)
    {
      return GetWriteOperands(writeExpression).SelectMany(GetOperandsDependentOn);
    }

    private IEnumerable<Operand> GetFilterArticleOptionOperandsWritingTo(InputElement target)
    {
      // Only article options and their values can have filter expressions writing to them; every
      // other element yields nothing.
      if (!(target is ArticleOption || target is ArticleOptionValue))
      {
        return Enumerable.Empty<Operand>();
      }

      // For an ArticleOptionValue the cache resolves the owning ArticleOption. The result keeps
      // only write operands whose expression uses a filter operator.
      return ((target as ArticleOption) ?? Cache.GetArticleOption(target as ArticleOptionValue)).Edges.OfType<Operand>()
        .Where(IsWriteOperand).Where(IsFilterArticleOptionOperand);
    }

    private Marking GetMarking(ConditionedAction conditionedAction)
    {
      var id = conditionedAction.Id;
      // Creates a Marking the first time an id is requested and returns that same instance
      // afterwards, so the sorter's state per action survives across callbacks.
      if (!_markings.ContainsKey(id))
      {
        _markings.Add(id, new Marking());
      }

      return _markings[id];
    }

    /// <summary>
    /// The first matching rule wins, so the order of checks matters. A write to Value on an
    /// OptionBool stops at the property rule and affects only readers of Value on that option. A
    /// write to Value on a ListOptionBase reaches the self-and-children rule and affects every
    /// reader below it. A write to an internal option with a key no rule accepts reaches the throw.
    /// </summary>
    private IEnumerable<Operand> GetOperandsDependentOn(Operand writeOperand)
    {
      var target = writeOperand.Target as InputElement;

      if (IsFilterArticleOptionOperand(writeOperand))
      {
        return GetOperandsDependentOnFilterArticleOptionExpression(target);
      }

      if (AccessesVisibility(writeOperand))
      {
        return GetOperandsDependentOnVisibility(target);
      }

      if (ModifiesArticleOptionCount(writeOperand))
      {
        return GetOperandsDependentOnArticleOptionCount(target);
      }

      if (ModifiesPrice(writeOperand))
      {
        return GetOperandsDependentOnPrice(writeOperand);
      }

      if (ModifiesOnlyProperty(writeOperand))
      {
        return GetOperandsDependentOnProperty(writeOperand);
      }

      if (ModifiesTemplateCount(writeOperand))
      {
        return GetOperandsDependentOnTemplateCount(target);
      }

      if (ModifiesSelfAndChildElements(writeOperand))
      {
        return GetOperandsReadingFrom(target).Concat(GetOperandsReadingFromChildren(target));
      }

      if (ModifiesParentElement(writeOperand))
      {
        return GetOperandsDependentOnListSelection(target);
      }

      throw new NotSupportedException("Operand type not supported.");
    }

    private IEnumerable<Operand> GetOperandsDependentOnArticleOptionCount(InputElement articleOption)
    {
      // A change of an article option's count affects every operand reading any of its articles;
      // Distinct removes operands reached through several articles.
      return Cache.GetArticles(articleOption as ArticleOption).SelectMany(GetOperandsReadingFrom).Distinct();
    }

    private IEnumerable<Operand> GetOperandsDependentOnFilterArticleOptionExpression(InputElement target)
    {
      var articleOption = target as ArticleOption;
      // Only ArticleOption targets propagate here; a filter write reported for an
      // ArticleOptionValue yields no dependent operands.
      if (null == articleOption)
      {
        return Enumerable.Empty<Operand>();
      }

      return GetOperandsReadingFrom(target).Concat(GetOperandsReadingFromChildren(target));
    }

    private IEnumerable<Operand> GetOperandsDependentOnListSelection(InputElement optionValue)
    {
      // First throws when the option value has no ListOptionBase parent over a composition edge.
      var parentListOption = GetParentListOption(optionValue as OptionValue);

      // Of the parent's own readers, only those of its Value count, but every reader beneath the
      // parent is included.
      return GetOperandsReadingFrom(parentListOption).Where(operand => operand.Key == nameof(Option.Value))
        .Concat(GetOperandsReadingFromChildren(parentListOption));
    }

    private IEnumerable<Operand> GetOperandsDependentOnPrice(Operand writeOperand)
    {
      // Readers from conditions always depend on the price write. A reader inside an action
      // expression counts only when it reads the same key with a non-commutative operator. If an
      // Addition writes CurrentPriceCents and another action reads it in a Substruction, no
      // dependency arises. A Multiplication reader does depend.
      var writeOperator = GetOperatorOfWriteOperand(writeOperand);

      var operands = GetOperandsReadingFrom(writeOperand.Target as InputElement).ToList();
      var readOperandsFromDependentExpressions = operands.Where(operand => operand.Source is ActionExpression).ToList();
      // Except also removes duplicate operands, since it uses set semantics.
      var readOperandsFromDependentField = operands.Except(readOperandsFromDependentExpressions);

      var readOperandsWhichWillBeWritten = readOperandsFromDependentExpressions
        .Where(readOperand => readOperand.Key == writeOperand.Key)
        .Where(operand => !HasCommutativeOperator(operand, writeOperator));

      return readOperandsFromDependentField.Concat(readOperandsWhichWillBeWritten);
    }

    private IEnumerable<Operand> GetOperandsDependentOnProperty(Operand writeOperand)
    {
      // Only readers of the exact key written depend on the write; readers of other properties of
      // the same element do not.
      return GetOperandsReadingFrom(writeOperand.Target as InputElement)
        .Where(readOperand => readOperand.Key == writeOperand.Key);
    }

    private IEnumerable<Operand> GetOperandsDependentOnTemplateCount(InputElement templateGroup)
    {
      // A changed template count changes the children themselves, so both readers and writers
      // below the group are treated as dependent.
      return GetOperandsReadingFrom(templateGroup).Concat(
        GetOperandsReadingFromChildren(templateGroup).Concat(GetOperandsWritingToChildren(templateGroup)));
    }

    private IEnumerable<Operand> GetOperandsDependentOnVisibility(InputElement target)
    {
      // A visibility change affects readers of the element and of its children. It also affects
      // writers to the element other than visibility writers, and every writer below it.
      var readOperands = GetOperandsReadingFrom(target).Concat(GetOperandsReadingFromChildren(target));

      var writeOperands = GetOperandsWritingTo(target).Where(operand => !AccessesVisibility(operand))
        .Concat(GetOperandsWritingToChildren(target));

      return readOperands.Concat(writeOperands).Distinct();
    }

    private IEnumerable<Operand> GetOperandsReadingFrom(InputElement node)
    {
      // Combines readers attached directly to the element with count-article operands the cache
      // reports for it.
      var operandsFromExpression = node.Edges.OfType<Operand>().Where(IsReadOperand);
      var operandsFromCountingArticles = Cache.GetCountArticlesOperandsReadingFrom(node);

      return operandsFromExpression.Concat(operandsFromCountingArticles).Distinct();
    }

    private IEnumerable<Operand> GetOperandsReadingFromChildren(InputElement root)
    {
      // Walks composition edges breadth-first from the root and collects readers of every input
      // element found.
      return Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingNodes(_graph, root, AggregationType.Composition)
        .OfType<InputElement>().SelectMany(GetOperandsReadingFrom);
    }

    private IEnumerable<Operand> GetOperandsWritingTo(InputElement target)
    {
      var operandsFromFilterArticleOptionExpressions = GetFilterArticleOptionOperandsWritingTo(target);

      return target.Edges.OfType<Operand>().Where(IsWriteOperand).Concat(operandsFromFilterArticleOptionExpressions)
        .Distinct();
    }

    private IEnumerable<Operand> GetOperandsWritingToChildren(InputElement root)
    {
      return Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingNodes(_graph, root, AggregationType.Composition)
        .OfType<InputElement>().SelectMany(GetOperandsWritingTo);
    }

    private static ActionOperators GetOperatorOfWriteOperand(Operand writeOperand)
    {
      // The cast throws when the operand's source is not an ActionExpression; callers pass only
      // write operands or read operands taken from action expressions.
      return ((ActionExpression)writeOperand.Source).Operator;
    }

    private IEnumerable<ConditionedAction> GetParentConditionedActions(IEnumerable<Operand> operands)
    {
      // From each operand's expression it climbs incoming composition edges to owning
      // ConditionedActions, drops irrelevant ones and removes duplicates.
      return operands.SelectMany(operand => Search<IXGraph, IXNode, IXEdge>.BreathFirst
          .IncomingNodes(_graph, operand.Source, AggregationType.Composition).OfType<ConditionedAction>())
        .Where(IsRelevant).Distinct();
    }

    private ListOptionBase GetParentListOption(OptionValue optionValue)
    {
      return Search<IXGraph, IXNode, IXEdge>.BreathFirst
        .IncomingNodes(_graph, optionValue, AggregationType.Composition).OfType<ListOptionBase>().First();
    }

    private static IEnumerable<Operand> GetReadOperands(ActionExpression actionExpression)
    {
      return actionExpression.Edges.OfType<Operand>().Where(IsReadOperand);
    }

    private IEnumerable<ConditionedAction> GetRelevantConditionedActions()
    {
      return _graph.Nodes.OfType<ConditionedAction>().Where(IsRelevant);
    }

    private static IEnumerable<Operand> GetRightOperands(ActionExpression expression)
    {
      // Returns every right-position operand, constants included, unlike IsReadOperand.
      return expression.Edges.OfType<Operand>().Where(op => op.Position == OperandPositions.Right);
    }

    private IEnumerable<ActionExpression> GetWriteExpressions(ConditionedAction conditionedAction)
    {
      // An action expression counts as a write expression when at least one of its outgoing
      // operands is a write operand.
      return GetActionExpressions(conditionedAction).Where(actionExpression =>
        actionExpression.GetOutgoingEdges().OfType<Operand>().Any(IsWriteOperand));
    }

    private IEnumerable<Operand> GetWriteOperands(ConditionedAction conditionedAction)
    {
      return GetActionExpressions(conditionedAction).SelectMany(GetWriteOperands);
    }

    private static IEnumerable<Operand> GetWriteOperands(ActionExpression actionExpression)
    {
      return actionExpression.Edges.OfType<Operand>().Where(IsWriteOperand);
    }

    private static bool HasCommutativeOperator(Operand writeOperand, ActionOperators writeOperator)
    {
      // Operators missing from the table, such as Assign or rounding, are never commutative with
      // anything.
      if (!CommutativeActionOperators.ContainsKey(writeOperator))
      {
        return false;
      }

      var operandOperator = GetOperatorOfWriteOperand(writeOperand);

      return CommutativeActionOperators[writeOperator].Contains(operandOperator);
    }

    /// <summary>
    /// Decides when an expression that reads its own target is not a self-dependency. For x = x + 5
    /// there are two right operands: one matches x on target and key, the other is constant, so it
    /// is allowed. For x = x + x no operand is constant or has a different target, so it is not.
    /// For RoundUp(x) into x, a single matching right operand is allowed.
    /// </summary>
    private static bool IsAllowedSelfAssignment(ActionExpression writeExpression)
    {
      var actionOperator = writeExpression.Operator;
      var leftOperand    = GetWriteOperands(writeExpression).FirstOrDefault();
      // With no write operand, or a constant one, the expression never counts as an allowed
      // self-assignment.
      if (null == leftOperand || IsConstant(leftOperand))
      {
        return false;
      }

      var rightOperands = GetRightOperands(writeExpression).ToList();

      // Assign is listed among the arithmetic operators, so it is judged by this two-operand rule.
      if (IsArithmeticOperator(actionOperator))
      {
        if (rightOperands.Count != 2)
        {
          return false;
        }

        var sameOperand   = rightOperands.FirstOrDefault(ro => ro.Target == leftOperand.Target && ro.Key == leftOperand.Key);
        var constantOnly  = rightOperands.FirstOrDefault(IsConstant);
        // The different operand is matched on target alone; another key on the same target does
        // not qualify.
        var differentOnly = rightOperands.FirstOrDefault(ro => ro.Target != leftOperand.Target);

        return null != sameOperand &&
               ((null != constantOnly && sameOperand != constantOnly) ||
                (null != differentOnly && sameOperand != differentOnly));
      }

      if (!IsRoundOperator(actionOperator) && actionOperator != ActionOperators.Assign)
      {
        return false;
      }
      else
      {
        return rightOperands.Count == 1 && leftOperand.Target == rightOperands[0].Target &&
               leftOperand.Key == rightOperands[0].Key;
      }
    }

    private static bool IsArithmeticOperator(ActionOperators actionOperator)
    {
      switch (actionOperator)
      {
        case ActionOperators.Addition:
        case ActionOperators.Assign:
        case ActionOperators.Division:
        case ActionOperators.Multiplication:
        case ActionOperators.Substruction:
          return true;
      }

      return false;
    }

    private static bool IsConstant(Operand operand)
    {
      // A constant is modelled as an operand whose source and target are the same node.
      return operand.Source == operand.Target;
    }

    private bool IsDependentOnItself(ConditionedAction conditionedAction)
    {
      // Both lists are materialized because they are scanned once per write expression.
      var writeExpressions = GetWriteExpressions(conditionedAction).ToList();
      var conditions       = GetConditionExpressions(conditionedAction).ToList();

      foreach (var writeExpression in writeExpressions)
      {
        if (IsDependentOnItself(writeExpression))
        {
          return true;
        }

        // check dependencies by comparing all dependent expressions against conditions

        if (GetDependentExpressions(writeExpression).ToList().Intersect(conditions).Any())
        {
          return true;
        }
      }

      return false;
    }

    private bool IsDependentOnItself(ActionExpression writeExpression)
    {
      if (IsAllowedSelfAssignment(writeExpression))
      {
        return false;
      }

      // An expression depends on itself when one of its own read operands is among the operands
      // affected by its writes.
      var dependentOperands = GetDependentOperands(writeExpression);
      var operands          = GetReadOperands(writeExpression);

      return dependentOperands.Intersect(operands).Any();
    }

    private static bool IsFilterArticleOptionOperand(Operand operand)
    {
      // For a source that is not an ActionExpression the operator is null, so both comparisons are
      // false.
      var @operator = (operand.Source as ActionExpression)?.Operator;
      return @operator == ActionOperators.FilterByProperty || @operator == ActionOperators.FilterByRegex;
    }

    private static bool IsReadOperand(Operand operand)
    {
      if (IsConstant(operand))
      {
        return false;
      }

      // The && binds tighter than ||, so this accepts right-side operands of action expressions or
      // any non-constant condition operand.
      return operand.Source is ActionExpression && operand.Position == OperandPositions.Right ||
             operand.Source is ConditionExpression;
    }

    private bool IsRelevant(ConditionedAction conditionedAction)
    {
      // HasFlag requires every flag in the action's mode to be set in the sorter's mode; an action
      // whose mode is zero always passes.
      return !conditionedAction.DontExecute && _mappingMode.HasFlag(conditionedAction.MappingMode);
    }

    private static bool IsRoundOperator(ActionOperators actionOperator)
    {
      return actionOperator == ActionOperators.RoundDown || actionOperator == ActionOperators.RoundToNearest ||
             actionOperator == ActionOperators.RoundUp;
    }

    private static bool IsWriteOperand(Operand operand)
    {
      if (IsConstant(operand))
      {
        return false;
      }

      // Write operands are the non-constant left-side operands of action expressions.
      return operand.Source is ActionExpression && operand.Position == OperandPositions.Left;
    }

    private static bool ModifiesArticleOptionCount(Operand operand)
    {
      return operand.Key == nameof(ArticleOption.Count) && operand.Target is ArticleOption;
    }

    private static bool ModifiesOnlyProperty(Operand operand)
    {
      // Visibility on an internal option is treated as a plain property change rather than one
      // affecting children.
      var option = operand.Target as Option;
      if (option != null && option.Internal && AccessesVisibility(operand))
      {
        return true;
      }

      if (operand.Key == nameof(ProductDefinitionElement.Active) || operand.Key == nameof(Group.ProductTypeInformations))
      {
        return true;
      }

      if (operand.Target is Article && operand.Key == nameof(Article.Count))
      {
        return true;
      }

      if (operand.Key == nameof(Option.Value)
          && (operand.Target is OptionBool
              || operand.Target is OptionNumber
              || operand.Target is OptionText
              || operand.Target is OptionStubGraphic))
      {
        return true;
      }

      return false;
    }

    private static bool ModifiesParentElement(Operand operand)
    {
      return operand.Target is OptionValue;
    }

    private static bool ModifiesPrice(Operand operand)
    {
      return operand.Key == "CurrentPriceCents";
    }

    private static bool ModifiesSelfAndChildElements(Operand operand)
    {
      // Range settings such as MaxValue, MinValue and StepSize affect the element and its
      // children.
      if (operand.Key == nameof(OptionNumber.MaxValue) || operand.Key == nameof(OptionNumber.MinValue) ||
          operand.Key == nameof(OptionNumber.StepSize))
      {
        return true;
      }

      if (operand.Key == nameof(Option.Value) && operand.Target is ListOptionBase)
      {
        return true;
      }

      // Count on an Article is already claimed by ModifiesOnlyProperty, which
      // GetOperandsDependentOn checks first.
      if (operand.Key == nameof(ArticleOption.Count) && !(operand.Target is ArticleOption) && !(operand.Target is Group))
      {
        return true;
      }

      if (operand.Key == nameof(Group.ProductTypeInformations))
      {
        return false;
      }

      var option = operand.Target as Option;
      // Any key not matched above counts as affecting self and children, unless the target is an
      // internal option.
      return option == null || !option.Internal;
    }

    private static bool ModifiesTemplateCount(Operand writeOperand)
    {
      return writeOperand.Key == nameof(ArticleOption.Count) && writeOperand.Target is Group;
    }

    /// <summary>
    /// Act as entry point to set sorting info in graph to omit special output.
    /// </summary>
    public void SetSortingInGraph()
    {
      // Enumeration is deferred until SortByDependencies consumes the sequence.
      var relevantConditionedActions = GetRelevantConditionedActions();
      var sorted                     = SortByDependencies(relevantConditionedActions);

      // Positions are consecutive from zero in dependency order, giving SortByDependencies' order
      // a persisted form that Sort can replay.
      var sorting = 0;
      foreach (var conditionedAction in sorted)
      {
        conditionedAction.Sorting = sorting;
        sorting++;
      }

      // Setting this flag makes later Sort calls use the stored Sorting values instead of
      // recomputing dependencies.
      _graph.GetProductDefinition().ConditionedActionsSorted = true;
    }

    /// <summary>
    /// Act as entry point to normally sort conditioned actions.
    /// </summary>
    public IEnumerable<ConditionedAction> Sort()
    {
      var relevantConditionedActions = GetRelevantConditionedActions();

      if (_graph.GetProductDefinition().ConditionedActionsSorted)
      {
        // Relies only on stored positions; dependencies are not re-evaluated here.
        return relevantConditionedActions.OrderBy(conditionedAction => conditionedAction.Sorting);
      }

      return SortByDependencies(relevantConditionedActions);
    }

    private IEnumerable<ConditionedAction> SortByDependencies(IEnumerable<ConditionedAction> conditionedActions)
    {
      // The sorter calls back for each action's dependencies and for its Marking, both produced by
      // this instance.
      var sorter = new TopologicalSorter<ConditionedAction>(conditionedActions, GetDependentConditionedActions,
        GetMarking);

      try
      {
        return sorter.Sort();
      }
      catch (DetectedCycleException<ConditionedAction> exception)
      {
        var stringBuilder = new StringBuilder();
        stringBuilder.AppendLine("Es wurde eine zyklische Abhängigkeit in den ConditionedActions festgestellt.");
        stringBuilder.AppendLine("Die ConditionedAction:");

        // Every name but the last is followed by a linking phrase, and the last closes the
        // message; a cycle A, B, C yields A, phrase, B, phrase, C.
        foreach (var conditionedAction in exception.Cycle.Take(exception.Cycle.Count - 1))
        {
          stringBuilder.AppendLine(conditionedAction.Name);
          stringBuilder.AppendLine("ist abhängig von:");
        }

        stringBuilder.AppendLine(exception.Cycle.Last().Name);

        // The original exception is kept as the inner exception, so the cycle stays available to
        // callers.
        throw new CyclicConditionedActionException(stringBuilder.ToString(), exception);
      }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Maps each writing operator to the reader operators it commutes with: Addition and
    /// Substruction with each other, and Multiplication and Division with each other.
    /// </summary>
    private static readonly Dictionary<ActionOperators, ISet<ActionOperators>> CommutativeActionOperators =
      new Dictionary<ActionOperators, ISet<ActionOperators>>
      {
        {
          ActionOperators.Addition,
          new HashSet<ActionOperators> { ActionOperators.Addition, ActionOperators.Substruction }
        },
        {
          ActionOperators.Substruction,
          new HashSet<ActionOperators> { ActionOperators.Addition, ActionOperators.Substruction }
        },
        {
          ActionOperators.Multiplication,
          new HashSet<ActionOperators> { ActionOperators.Multiplication, ActionOperators.Division }
        },
        {
          ActionOperators.Division,
          new HashSet<ActionOperators> { ActionOperators.Multiplication, ActionOperators.Division }
        }
      };

    private readonly IProductDefinitionGraph _graph;

    /// <summary>
    /// Keyed by action Id, so actions sharing an Id share one Marking.
    /// </summary>
    private readonly IDictionary<string, Marking> _markings = new Dictionary<string, Marking>();

    private readonly MappingMode _mappingMode;

    private SorterCache _cache;

    #endregion
  }
}
