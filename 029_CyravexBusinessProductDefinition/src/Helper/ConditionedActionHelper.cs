using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Helper;

/// <summary>
/// Static helpers that judge condition expressions, map template-group nodes across graph versions
/// and order conditioned actions. All graph access goes through the IProductDefinitionGraph passed
/// in, so results only hold for that graph instance.
/// </summary>
public static class ConditionedActionHelper
{
    /// <summary>
    ///     Returns, whether the given CompareOperator compares an operand to null.
    ///     This is considered to be a dangerous operation, as the compare Operator depends on the type of the VisibilityType.
    ///     For example: Comparing a BooleanVisibilityExpression like having the visibility of a PlugIn set to "true" below a
    ///     condition "BooleanVisibility IsNull" has no effect at all.
    /// </summary>
    /// <returns></returns>
    public static bool ComparesToNull(Enum compareOperator)
    {
        // Operators from any other enum type never count as null comparisons, even if they carry a
        // value with the same name.
        return compareOperator is CompareOperators &&
               ((CompareOperators)compareOperator == CompareOperators.IsNull ||
                (CompareOperators)compareOperator == CompareOperators.IsNotNull);
    }

    /// <summary>
    /// Groups targets under the matching node of graph, keyed by Id. Duplicate sources append to
    /// one list, so a source mapped twice gets two targets. The first key or value that is not an
    /// InputElement, or has no node in graph, throws and leaves earlier entries already added.
    /// </summary>
    public static void FillTemplateGroupsMapping(IProductDefinitionGraph graph,
        Dictionary<IXNode, IXNode> mappingList,
        Dictionary<InputElement, List<InputElement>> templateGroupsMappingList)
    {
        foreach (var mappingObject in mappingList)
        {
            // The key is looked up again by Id so that the dictionary is keyed by the object that
            // lives in graph, not by the node held in the mapping.
            var source = graph.Nodes.FirstOrDefault(n => n.Id == mappingObject.Key.Id) as InputElement;
            var target = mappingObject.Value as InputElement;

            if (source == null || target == null)
            {
                throw new ArgumentException("Source or Target can't be null");
            }

            if (templateGroupsMappingList.ContainsKey(source))
            {
                templateGroupsMappingList[source].Add(target);
            }
            else
            {
                List<InputElement> inputElements = new(){target};
                templateGroupsMappingList.Add(source, inputElements);
            }
        }
    }

    /**
     *  Method to find all condition expressions that for instance sit on the other side of an "or" operator!
     *  Not entirely sure if this approach will succeed in every circumstance with complex expression structures,
     *  that describes most truthfully what is really happening in the product defnition regarding its actions.
     */
    private static IEnumerable<ConditionExpression> FindConditionsFromLogicalOperator(IProductDefinitionGraph graph,
        LogicalOperator lOperator)
    {
        // Collects the condition expressions under this operator and recurses into every nested
        // operator, so conditions on both sides of nested "or" groups are returned. A cycle
        // between logical operators would recurse without end.
        List<ConditionExpression> newList = new();
        newList.AddRange(graph.GetConditionExpressions(lOperator));
        foreach (LogicalOperator nextLogicalOperator in graph.GetLogicalOperators(lOperator))
        {
            newList.AddRange(FindConditionsFromLogicalOperator(graph, nextLogicalOperator));
        }

        return newList;
    }

    /// <summary>
    /// Returns the mapped template-group keys referenced by operands of the action's conditions and
    /// actions. A key is listed once per referencing operand side, so duplicates are possible.
    /// </summary>
    public static IEnumerable<InputElement> FindKeysFromConditionedAction(IProductDefinitionGraph graph,
        Dictionary<InputElement, List<InputElement>> templateGroupsMappingList,
        ConditionedAction conditionedAction)
    {
        List<InputElement> inputElements = new();

        // With no mapping there is nothing to match, so the graph is not walked at all.
        if (!templateGroupsMappingList.Any())
        {
            return inputElements;
        }

        IEnumerable<ConditionExpression> conditionExpressions =
            FindConditionsFromLogicalOperator(graph, graph.GetLogicalOperator(conditionedAction));
        IEnumerable<ActionExpression> actionExpressions = graph.GetActionExpressions(conditionedAction);

        foreach (ConditionExpression conditionExpression in conditionExpressions)
        {
            inputElements.AddRange(FindKeysFromExpression(graph, conditionExpression, templateGroupsMappingList));
        }

        foreach (ActionExpression actionExpression in actionExpressions)
        {
            inputElements.AddRange(FindKeysFromExpression(graph, actionExpression, templateGroupsMappingList));
        }

        return inputElements;
    }


    private static IEnumerable<InputElement> FindKeysFromExpression(IProductDefinitionGraph graph,
        Expression expression, Dictionary<InputElement, List<InputElement>> templateGroupsMappingList)
    {
        List<InputElement> inputElements = new();

        IEnumerable<Operand> operands = graph.GetOperands(expression);

        // An operand whose Source or Target is not an InputElement yields a null key here. The
        // lookup only works while the dictionary never holds a null key, which
        // FillTemplateGroupsMapping enforces.
        IEnumerable<Operand> sourceOperands = operands.Where(op => templateGroupsMappingList.ContainsKey(op.Source as InputElement));

        IEnumerable<Operand> targetOperands = operands.Where(op => templateGroupsMappingList.ContainsKey(op.Target as InputElement));

        inputElements.AddRange(sourceOperands.Select(operand => operand.Source as InputElement));
        inputElements.AddRange(targetOperands.Select(operand => operand.Target as InputElement));

        return inputElements;
    }

    /// <summary>
    /// Only an expression under an "or" operator can have a sibling that restores visibility. For
    /// any other operator, null is returned.
    /// </summary>
    public static ConditionExpression? GetDangerousExpression(ConditionExpression expression,
        IProductDefinitionGraph productDefinitionGraph)
    {
        LogicalOperator logicalOperator = productDefinitionGraph.GetLogicalOperator(expression);
        if (logicalOperator.Operator == LogicalOperators.Or)
        {
            return GetVisibilityExpression(expression, productDefinitionGraph, logicalOperator, false);
        }

        return null;
    }

    /// <summary>
    /// Right-hand operands with Sorting 1 hold the character and those with Sorting 0 hold the
    /// index. First throws when no operand matches.
    /// </summary>
    public static Operand GetMlfbSetterOperandForCharacter(IEnumerable<Operand> operands)
    {
        return operands.Where(op => op.Position == OperandPositions.Right).First(op => op.Sorting == 1);
    }

    public static Operand GetMlfbSetterOperandForMlfbIndex(IEnumerable<Operand> operands)
    {
        return operands.Where(op => op.Position == OperandPositions.Right).First(op => op.Sorting == 0);
    }

    public static IEnumerable<Operand> GetAllMlfbSetterOperandsForMlfbIndex(IEnumerable<Operand> operands)
    {
        return operands.Where(op => op.Position == OperandPositions.Right).Where(op => op.Sorting == 0);
    }

    /// <summary>
    ///     This is a pretty ugly method to find out if there is an "or" hooked expression that sets the visibility of the
    ///     option to its opposite then:
    ///     Example: BooleanVis == false AND Or(SomeOptionVis == true or SomeOptionVis == false) AND [BooleanVis should be
    ///     false]
    /// </summary>
    /// <returns></returns>
    public static ConditionExpression? GetVisibilityExpression(ConditionExpression expression,
        IProductDefinitionGraph productDefinitionGraph, LogicalOperator logicalOperator, bool constantToCheck)
    {
        // The left operand is the one the sibling conditions are compared against. When it is
        // missing, every sibling is skipped and null is returned.
        Operand? chainedOperand =
            productDefinitionGraph.GetOperands(expression).ToList().FirstOrDefault(op =>
                op.Position == OperandPositions.Left); // Supposedly the structural edge towards the logical operator

        IEnumerable<ConditionExpression> otherConditionExpressions =
            productDefinitionGraph.GetConditionExpressions(logicalOperator);

        ConditionExpression? visibilityExpression = null;

        // When several siblings match, the last one wins, because the loop does not stop at the
        // first hit.
        foreach (ConditionExpression? otherConditionExpression in otherConditionExpressions)
        {
            if (otherConditionExpression == expression)
            {
                continue;
            }


            List<Operand> otherConditionOperands =
                productDefinitionGraph.GetOperands(otherConditionExpression).ToList();

            Operand? operand1 =
                otherConditionOperands.FirstOrDefault(op => op.Position == OperandPositions.Left);

            Operand? operand2 =
                otherConditionOperands.FirstOrDefault(op => op.Position == OperandPositions.Right);

            if (chainedOperand == null || operand1 == null || operand2 == null)
            {
                continue;
            }

            // An OptionValue is matched against its owning option. OptionBool and OptionNumber are
            // matched against themselves. Any other target never matches.
            if (chainedOperand.Target is OptionValue optionValue)
            {
                ListOptionBase option = productDefinitionGraph.GetOption(optionValue);

                // constantToCheck.ToString() gives "True" or "False", so the constant must be
                // stored with that exact casing.
                if (operand1.Target == option && operand1.Key == "Visible" &&
                    operand2.ConstantValue == constantToCheck.ToString())
                {
                    visibilityExpression = otherConditionExpression;
                }
            }
            else if (chainedOperand.Target is OptionBool or OptionNumber)
            {
                if (operand1.Target == chainedOperand.Target && operand1.Key == "Visible" &&
                    operand2.ConstantValue == constantToCheck.ToString())
                {
                    visibilityExpression = otherConditionExpression;
                }
            }
        }

        return visibilityExpression;
    }

    /// <summary>
    /// Dangerous unless an "or" sibling checks that the same option is Visible == true.
    /// </summary>
    public static bool IsDangerousBecauseNoLogicalOperatorOrNoVisibleExpression(ConditionExpression expression,
        IProductDefinitionGraph productDefinitionGraph)
    {
        LogicalOperator logicalOperator = productDefinitionGraph.GetLogicalOperator(expression);

        if (logicalOperator.Operator != LogicalOperators.Or)
        {
            return true;
        }

        ConditionExpression? visibilityExpression = GetVisibilityExpression(expression, productDefinitionGraph,
            logicalOperator, true
        );

        if (visibilityExpression == null)
        {
            return true;
        }

        return false;
    }

    public static bool LooksDangerous(this ConditionExpression expression, IProductDefinitionGraph graph)
    {
        List<Operand> operands = graph.GetOperands(expression).ToList();
        Operand? operand1 = operands.FirstOrDefault(op => op.Position == OperandPositions.Left);
        Operand? operand2 = operands.FirstOrDefault(op => op.Position == OperandPositions.Right);

        if (operand1 == null)
        {
            return false;
        }

        switch (operand1.Target)
        {
            // Internal targets are never reported, whatever the right operand holds.
            case Option and { Internal: true }:
            // Internal options are not a big deal: if there is an error, user could not possibly react
            case OptionValue optionValue when graph.GetOption(optionValue).Internal:
                return false;
        }

        if (operand2 == null)
        {
            return false;
        }

        // If the value of an OptionNumber is 0 in this ConditionExpression,
        // and the CompareOperator is '==', '>=' or '<=',
        // then it is possible to hide this Option and all Options that depend on it unintentionally.
        bool expression1IsSuspiciousDueToOptionNumber = operand1.Target is OptionNumber &&
                                                        operand2.ConstantValue == "0" &&
                                                        expression.Operator is CompareOperators.Equal
                                                            or CompareOperators.GreaterThanOrEqual
                                                            or CompareOperators.LessThanOrEqual;

        switch (operand1.Key)
        {
            case "Value":
                // The comparisons are against the exact string "False" and the exact string "0".
                // Other spellings, such as "false" or "0.0", are not flagged.
                if (operand2.ConstantValue == bool.FalseString || expression1IsSuspiciousDueToOptionNumber)
                {
                    return true;
                }

                break;
            case "Selected":
                if (operand2.ConstantValue == bool.FalseString)
                {
                    return true;
                }

                break;
        }

        return false;
    }

    /// <summary>
    /// It's better to update our conditioned actions before counting the amount of metal parts that are
    /// used in a product definition. Otherwise, giving every plug in a constant amount of metal parts doesn't work.
    /// Sorting the conditioned actions so that every ConditionAction that most likely counts metal parts is at the
    /// beginning of the ListContainer will be done in the following method
    /// </summary>
    /// <param name="conditionedActions"></param>
    /// <returns></returns>
    public static IEnumerable<ConditionedAction> SortConditionedActionsByTemplateGroup(IProductDefinitionGraph graph,
        IEnumerable<ConditionedAction> conditionedActions)
    {
        // Actions whose action expressions set a Group's Count come first, then all the others.
        // Both passes keep the input order, and the inner break stops one action from being added
        // twice.
        List<ConditionedAction> sortedConditionedActions = new();

        foreach (ConditionedAction conditionedAction in conditionedActions)
        {
            foreach (ActionExpression actionExpression in graph.GetActionExpressions(conditionedAction))
            {
                if (graph.GetOperands(actionExpression).Any(op => op.Target is Group && op.Key == "Count"))
                {
                    sortedConditionedActions.Add(conditionedAction);
                    break;
                }
            }
        }

        // conditionedActions is enumerated twice, so a lazy sequence must give the same items each
        // time. Contains is linear, which makes this quadratic in the number of actions.
        foreach (ConditionedAction conditionedAction in conditionedActions)
        {
            if (!sortedConditionedActions.Contains(conditionedAction))
            {
                sortedConditionedActions.Add(conditionedAction);
            }
        }

        return sortedConditionedActions;
    }

    public static void UpdateTemplateGroupsMapping(IProductDefinitionGraph graph, IProductDefinitionGraph graphNew,
        Dictionary<InputElement, List<InputElement>> templateGroupsMappingList)
    {
        /* This is so ugly, but apparently necessary:
         *
         * Since we create a new graph with every action (that should be undo-able and we need to keep the actual graph intact in any case)
         * the saved prototype nodes aren't valid anymore because we don't have the exact same objects in the next instance/version of
         * our graph model.
         * It might be possible to handle this variety in references of our graph objects without this look, in which case we need to
         * bash this.
         *
         * Right now, since we're having equal Guids across created graphs, we can search for the saved prototype nodes by their ID.
         *
         * This doesn't need to be efficient, because we're only executing it when a template group has been deleted, signed off or the
         * product definition has been opened, which is a rare action in comparison to the things the user does the rest of his time.
         *
         */

        // Replace the mapped nodes that exist in graphNew by the nodes with the same ID from graph
        foreach (KeyValuePair<InputElement, List<InputElement>> pair in templateGroupsMappingList)
        {
            // The list is changed in place, so the dictionary keys are left unchanged. Only the
            // values are rebound to nodes of graph.
            List<InputElement> dbNodes = pair.Value;
            List<InputElement> toDelete = new();
            foreach (InputElement inputElement in dbNodes)
            {
                // Only nodes whose Id also exists in graphNew are rebound. The others are kept as
                // they are.
                if (graphNew.Nodes.Any(n => n.Id == inputElement.Id))
                {
                    toDelete.Add(inputElement);
                }
            }
            // Removal is deferred until after the scan, because removing from dbNodes while
            // enumerating it would throw.
            foreach (var node in toDelete)
            {
                dbNodes.Remove(node);
            }
            foreach (var inputElement in toDelete)
            {
                if (graph.Nodes.FirstOrDefault(n => n.Id == inputElement.Id) is InputElement newNode)
                {
                    dbNodes.Add(newNode);
                }
                else
                {
                    // An Id present in graphNew but absent from graph throws. Nodes already
                    // rebound in earlier pairs stay changed.
                    throw new NullReferenceException("Node with ID <<" + inputElement.Id +
                                                     ">> not found in ProductdefinitionGraph");
                }
            }
        }
    }
}
