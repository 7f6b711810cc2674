/*
 * Checks a single input element whose Delivery property is set to False and reports it when any of
 * its graph neighbours is tied to a conditioned action. When1 resolves the product definition
 * graph and the element's facts. It gathers the nodes that Search.BreathFirst returns in both
 * directions from the element and looks up conditioned actions for each one. It stops at the first
 * neighbour that has any, storing the fact together with the action names. Then1 turns each stored
 * pair into a constraint violation.
 */
using System;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Graph.Algorithms;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.XGraph;
using Block = Cyravex.Business.ProductDefinition.Model.BaseObjects.DeliveryElement;
namespace Cyravex.Business.ProductDefinition.Rules
{
    public class ConditionedActionElementsWithoutDeliveryFlagRule : BaseBusinessRule
    {
        public override void Then1()
        {
            foreach (var cond in WhenResults)
            {
                if (cond.Object is Tuple<IObjectActionFact<InputElement>, string> tup)
                {
                    // The violation is attached to the element, and lists its name and the joined
                    // action names as involved objects.
                    var conViolation = new RuleConstraintViolation(tup.Item1.Object, this)
                    {
                        InvolvedObjects = [tup.Item1.Object.Name, tup.Item2]
                    };
                    ConstraintViolations.Add(conViolation);
                }
            }
        }

        public override bool When1()
        {
            var          graph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();
            var dfFacts = FactLocator.Resolve<IObjectActionFact<InputElement>>(this);
            // Only the first fact that has a Delivery key is checked, so any further facts for
            // other elements are ignored in this evaluation.
            var df = dfFacts.FirstOrDefault(fact => fact.Properties.ContainsKey(nameof(Block.Delivery)));
            if(df is null)
            {
                return false;
            }
            // The value is compared as text with bool.FalseString, so a boxed false or the string
            // "False" both pass, while "True" ends the check.
            if (!df.Properties.Any(prop => prop.Key == nameof(Block.Delivery) && prop.Value.ToString() == bool.FalseString))
            {
                return false;
            }
            var nodestoConditionedActions = Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingNodes(graph , df.Object);
                var nodesFromConditionedActions = Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(
                    graph , df.Object);

            // Incoming nodes come first, so a conditioned action reached through an incoming node
            // is reported before any reached through an outgoing one.
            var allRefs = nodesFromConditionedActions.Concat(nodestoConditionedActions)
                .ToList();
            foreach (var reference in allRefs)
            {
                // The as cast gives null for any node that is not an InputElement, and that null
                // is passed on to the graph lookup.
                var caRefs = graph.GetConditionedActionsFromInputElement(reference as InputElement).ToList();
                // An Expression node also adds the one conditioned action that owns it, so e.g.
                // actions CA1 and CA2 give the text "CA1, CA2".
                if (reference is Expression exp)
                {
                    var next = graph.GetConditionedAction(reference as Expression);
                    caRefs.Add(next);
                }
                if(caRefs.Any())
                {
                    var refString = string.Join(", ", caRefs.Select(ca=>ca.Name));
                    WhenResults.Add(new RuleConstraint(new Tuple<IObjectActionFact<InputElement>, string>(df, refString), this));
                    // Returning here means at most one constraint is added per evaluation, even if
                    // several neighbours have actions.
                    return true;
                }

            }
            return false;
        }
    }
}
