/*
 * Reports conditioned actions that assign a Count to an option list whose SelectionMode is
 * MultiCount. When1 flattens all conditioned actions from the ObjectsFact facts and reads each
 * action's expressions from the global graph. It keeps the assignments whose left operand is the
 * Count of an option list, then only the lists in MultiCount mode. For each matching action it
 * records the action with the joined list names. Then1 turns those records into violations.
 */
using System;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.XGraph;
using Block = Cyravex.Business.ProductDefinition.Model.BaseObjects.DeliveryElement;

namespace Cyravex.Business.ProductDefinition.Rules
{
    /// <summary>
    /// Ziel ist es festzustellen das auf eine Liste mit der SelectionMode = MultiSelect
    /// eine SetCount-Action angewendet wird. Dies ist jedoch nicht zulässig, da man dies
    /// schon durch eine PreSet-Operator. Eine SetCount Action ist somit überfluessig.
    /// </summary>
    public class NoSetCountForMultiListRule : BaseBusinessRule
    {
        public override bool When1()
        {
            var caOfSets = FactLocator.Resolve<ObjectsFact<ConditionedAction>>(this).ToList();
            // With no facts the graph is not resolved at all and the rule does not apply.
            if (!caOfSets.Any())
            {
                return false;
            }
            var graph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();
            // Actions from every ObjectsFact are checked.
            var foundConditionedActions = caOfSets.SelectMany(f => f?.Objects ?? []).ToList();
            foreach (var condAction in foundConditionedActions)
            {
                var properties = graph.GetActionExpressions(condAction);
                // Only Assign expressions count, and for each the first left operand keyed "Count"
                // whose target is an OptionList is taken; expressions without one are dropped.
                var filteredExpressions = properties.Where(ae=>ae.Operator == ActionOperators.Assign)
                    .Select(
                    ae=>new {ae,operand= graph.GetOperands(ae)
                        .FirstOrDefault(op => op.Position == OperandPositions.Left && op.Key == "Count" && op.Target is OptionList) })
                    .Where(aeOp => null != aeOp.operand).ToList();
                if (filteredExpressions.Any())
                {
                    // The as cast cannot yield null here, because the operand was already filtered
                    // on its target being an OptionList.
                    var setCountExpressions = filteredExpressions
                        .Select(exp=>new {exp.ae, list = exp.operand.Target as OptionList})
                        .Where(expOpt => expOpt.list.SelectionMode == SelectionModes.MultiCount).ToList();

                    if (setCountExpressions.Any())
                    {
                        // If an action sets Count on lists "A" (MultiCount) and "B" (another
                        // mode), only "A" is named and one constraint is added for that action.
                        var refString = string.Join(", ", setCountExpressions.Select(expOpt=>expOpt.list.Name));
                        WhenResults.Add(
                            new RuleConstraint(new Tuple<ConditionedAction,string>(condAction, refString), this));
                    }
                }
            }


            // Several actions can each add their own constraint, and any entry in WhenResults
            // makes the rule fire.
            return WhenResults.Any();
        }

        public override void Then1()
        {
            foreach (var cond in WhenResults)
            {
                if (cond.Object is Tuple<ConditionedAction, string> tup)
                {
                    // Unlike the name-based rules, the involved objects hold the ConditionedAction
                    // itself plus the list names.
                    var conViolation = new RuleConstraintViolation(tup.Item1, this)
                    {
                        InvolvedObjects = [tup.Item1, tup.Item2]
                    };
                    ConstraintViolations.Add(conViolation);
                }
            }
        }
    }
}
