/*
 * Renames and retypes the conditioned actions of an Ipc product type that carry an MlfbModifier
 * action expression. When1 needs a selected product type and an Ipc product definition, and
 * records each such action from the object facts in WhenResults. For each recorded action, Then1
 * takes the first OptionListValue on the left side of its condition operands and finds the group
 * of that value's option list. It names the action through IpcHelper.CreateUniqueMlfbSetterCaName
 * from that group and the value's Sorting, then sets the action's type to IpcMlfbSetter.
 */
using Cyravex.Business.ProductDefinition.Facts;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Rules.Base;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Business.ProductDefinition.Rules.Auto.Ipc;

/// <summary>
/// AutoRule to update unique conditioned action names for ipc projects
/// </summary>
public class UpdateMlfbSetterCaNameAutoRule : BaseRule
{
    /// <inheritdoc/>
    public override void Then1()
    {
        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();

        // Only ConditionedAction objects among the results are handled. Sorting reaches the name
        // helper as text, so a Sorting of 3 is passed as "3".
        foreach (var conditionedAction in WhenResults.Select(result => result.Object).OfType<ConditionedAction>())
        {
            //the option list value of the mlfb setter ca
            var optionListValue = productDefinitionGraph.GetConditionExpressions(conditionedAction)
                .SelectMany(productDefinitionGraph.GetOperands)
                .Where(op => op.Position == OperandPositions.Left)
                .Select(op => op.Target)
                .OfType<OptionListValue>()
                .FirstOrDefault();

            // Actions whose conditions have no option list value on the left are skipped and keep
            // their name and type.
            if (optionListValue == null)
            {
                continue;
            }

            //the group of the option list values
            Group group = productDefinitionGraph.GetGroup(productDefinitionGraph.GetOptionList(optionListValue));

            //change the name to trigger setting the name
            conditionedAction.Name = "TMP_UNNAMED";

            //update name
            conditionedAction.Name = IpcHelper.CreateUniqueMlfbSetterCaName(productDefinitionGraph, group, optionListValue.Sorting.ToString());

            //update type
            conditionedAction.ConditionedActionType = ConditionedActionType.IpcMlfbSetter;
        }
    }

    /// <inheritdoc />
    public override bool When1()
    {
        // First() throws if no SelectedProductTypeFact exists.
        if (null == this.FactLocator.Resolve<SelectedProductTypeFact>(this).First().ProductType)
        {
            return false;
        }

        var productDefinitionGraph = FactLocator.ResolveGlobal<IProductDefinitionGraph>();
        if (productDefinitionGraph.GetProductDefinition()?.ProductFamily != ProductFamilies.Ipc)
        {
            return false;
        }

        //get all ca with mlfb modifier action
        var constraints = FactLocator.Resolve<ObjectsFact<ConditionedAction>>(this)
            .SelectMany(objectFact => objectFact.Objects)
            .Where(ca =>
                productDefinitionGraph.GetActionExpressions(ca)
                    .Any(ae => ae.Operator == ActionOperators.MlfbModifier))
            .Select(ca => new RuleConstraint(ca, this))
            .ToList();

        WhenResults.AddRange(constraints);

        // The result counts every entry in WhenResults, not only the constraints added in this
        // call.
        return WhenResults.Count > 0;
    }
}
