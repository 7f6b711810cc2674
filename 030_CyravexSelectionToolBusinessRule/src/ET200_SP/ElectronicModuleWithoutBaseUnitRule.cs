/*
 * Applies the shared electronic-module-without-base-unit check to ET200_SP devices by passing that
 * device type id to the base class, and adds one extra When condition.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP;

/// <inheritdoc />
[SlotDependency]
public class ElectronicModuleWithoutBaseUnitRule : ElectronicModuleWithoutBaseUnitRuleBase
{
    /// <inheritdoc />
    public ElectronicModuleWithoutBaseUnitRule() : base("ET200_SP")
    {
    }

    /// <inheritdoc />
    protected override bool IsFulfillingAdditionalWhenConditions()
    {
        // The rule waits until AllAutoRulesCompletedRule is done.
        return this.IsDone<AllAutoRulesCompletedRule>();
    }
}
