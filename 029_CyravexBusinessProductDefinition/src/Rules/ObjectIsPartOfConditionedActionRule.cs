/*
 * Reports removed objects whose related input elements are still linked to conditioned actions.
 * When1 reads the removal facts for this rule and the global product definition graph, and walks
 * the graph from each removed object. For each input element it finds, it collects the conditioned
 * actions reached through operands; for an expression it also adds the graph's own lookup. Each
 * hit goes into WhenResults as a pair of the removal fact and a text listing the actions. Then1
 * reads those pairs, so it depends on When1 having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Business.ProductDefinition.Exceptions;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Rules;

public class ObjectIsPartOfConditionedActionRule : BaseBusinessRule
{
    public override bool When1()
    {
        var objectRemoveFacts = FactLocator.Resolve<ObjectRemoveFact<InputElement>>(this);
        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

        foreach (var objectRemoveFact in objectRemoveFacts)
        {
            // Two breadth-first searches from the removed object: nodes found via incoming edges
            // with Shared aggregation, and nodes found via outgoing edges with Composition
            // aggregation.
            var incomingNodes = Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(productDefinitionGraph,
                objectRemoveFact.Object, null, AggregationType.Shared, null);
            var outgoingNodes = Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingNodes(productDefinitionGraph,
                objectRemoveFact.Object, null, AggregationType.Composition, null);

            // Distinct runs after the merge, so an element found by both searches is checked only
            // once for this fact.
            var allInputElements = incomingNodes.Concat(outgoingNodes).OfType<InputElement>().Distinct();

            foreach (var inputElement in allInputElements)
            {
                var conditionedActions = GetConditionedActionsForInputElement(inputElement, productDefinitionGraph)
                    .ToList();

                // This action is appended after the helper's Distinct, so it can repeat an action
                // the operands already found.
                if (inputElement is Expression expression)
                {
                    var conditionedAction = productDefinitionGraph.GetConditionedAction(expression);
                    conditionedActions.Add(conditionedAction);
                }

                if (conditionedActions.Any())
                {
                    // For example, actions with Sorting 3 named A and Sorting 5 named B give "3 -
                    // A, 5 - B".
                    var conditionedActionsString = string.Join(", ",
                        conditionedActions.Select(ca => ca.Sorting + " - " + ca.Name));

                    var restValue = new Tuple<ObjectRemoveFact<InputElement>, string>(objectRemoveFact,
                        conditionedActionsString);

                    // One constraint is added per linked input element, so a single removal can
                    // yield several constraints that carry the same fact.
                    WhenResults.Add(new RuleConstraint(restValue, this));
                }
            }
        }

        return WhenResults.Any();
    }

    /// <summary>
    /// Takes the element's incoming Shared edges that are operands and searches breadth-first from
    /// each operand's source over Composition edges. It keeps the conditioned actions it finds,
    /// without duplicates. The result is lazy until the caller calls ToList.
    /// </summary>
    private IEnumerable<ConditionedAction> GetConditionedActionsForInputElement(InputElement inputElement,
        IProductDefinitionGraph productDefinitionGraph)
    {
        var conditionedActions = inputElement.GetIncomingEdges(AggregationType.Shared)
            .OfType<Operand>()
            .SelectMany(operand =>
                Search<IXGraph, IXNode, IXEdge>.BreathFirst
                    .IncomingNodes(productDefinitionGraph, operand.Source, AggregationType.Composition, null))
            .OfType<ConditionedAction>()
            .Distinct();

        return conditionedActions;
    }

    public override void Then1()
    {
        foreach (var whenResult in WhenResults)
        {
            if (whenResult.Object is Tuple<ObjectRemoveFact<InputElement>, string> restValue)
            {
                // The violation is raised on the removed object, not on the input element that was
                // found, and it names both that object and the list of actions.
                var violation = new RuleConstraintViolation(restValue.Item1.Object, this);
                violation.InvolvedObjects = [restValue.Item1.Object.Name, restValue.Item2];
                ConstraintViolations.Add(violation);
            }
        }
    }
}
