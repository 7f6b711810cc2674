/*
 * Finds condition expressions that apply IsNull or IsNotNull to a number option and reports one
 * violation for each such use. When1 inspects the left operand of every condition expression and
 * stores a tuple of action, option and operator in WhenResults. GetViolationConditions groups
 * those tuples by conditioned action. Then1 expands each group into violations that carry the
 * action label, the option's name and type, and the operator's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Rules.ConditionedActions;

public class OperatorNotAllowedRule : BaseBusinessRule
{
    public override bool When1()
    {
        var conditionedActionFacts = FactLocator.Resolve<ObjectsFact<ConditionedAction>>(this);
        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();
        
        foreach (var conditionedActionFact in conditionedActionFacts)
        {
            foreach (var conditionedAction in conditionedActionFact.Objects)
            {
                foreach (var conditionExpression in productDefinitionGraph.GetConditionExpressions(conditionedAction).ToList())
                {
                    var leftOperand = productDefinitionGraph.GetOperands(conditionExpression).ToList().FirstOrDefault(op => op.Position == OperandPositions.Left);

                    // Expressions without a left operand give this rule nothing to check and are
                    // skipped.
                    if (leftOperand == null)
                    {
                        continue;
                    }

                    // Only number options are checked, and the pattern match also rejects a null
                    // target.
                    if (leftOperand.Target is OptionNumber optionNumber)
                    {
                        if (conditionExpression.Operator == CompareOperators.IsNull || conditionExpression.Operator == CompareOperators.IsNotNull)
                        {
                            // The option is stored under the Option type in the tuple, which
                            // GetViolationConditions relies on when it casts the entry back.
                            var ruleObject = new Tuple<ConditionedAction, Option, CompareOperators>(conditionedAction, optionNumber, conditionExpression.Operator);
                            WhenResults.Add(new RuleConstraint(ruleObject, this));
                        }
                    }
                }
            }
        }
        
        return WhenResults.Count > 0;
    }

    public override void Then1()
    {
        foreach (var kvp in GetViolationConditions())
        {
            var conditionedAction = kvp.Key;
            // The label is built once per action and shared by all its violations, for example "5
            // - Rebate".
            string conditionedActionLabel = conditionedAction.Sorting + " - " + conditionedAction.Name;
            foreach (var tuple in kvp.Value)
            {
                var inputElement = tuple.Item1;
                var @operator = tuple.Item2;
                var violation = new RuleConstraintViolation(conditionedAction, this);
                violation.InvolvedObjects = new object[] { conditionedActionLabel, inputElement.Name, inputElement.Type, @operator.ToString() };

                ConstraintViolations.Add(violation);
            }
        }
    }
    
    
    /// <summary>
    /// Groups WhenResults by conditioned action. The first entry for an action creates its list,
    /// and later ones are appended in WhenResults order, so two flagged expressions on one action
    /// give one key with two items. The as-cast drops entries that are not of the expected tuple
    /// type.
    /// </summary>
    protected Dictionary<ConditionedAction, List<Tuple<InputElement, CompareOperators>>> GetViolationConditions()
    {
        var result = new Dictionary<ConditionedAction, List<Tuple<InputElement, CompareOperators>>>();
        
        foreach (var whenResult in WhenResults)
        {
            var ruleObject = whenResult.Object as Tuple<ConditionedAction, Option, CompareOperators>;
            if (ruleObject != null)
            {
                if (result.ContainsKey(ruleObject.Item1))
                {
                    result[ruleObject.Item1].Add(new Tuple<InputElement, CompareOperators>(ruleObject.Item2, ruleObject.Item3));
                }
                else
                {
                    var list = new List<Tuple<InputElement, CompareOperators>>();
                    list.Add(new Tuple<InputElement, CompareOperators>(ruleObject.Item2, ruleObject.Item3));
                    result.Add(ruleObject.Item1, list);
                }
            }
        }

        return result;
    }
}
