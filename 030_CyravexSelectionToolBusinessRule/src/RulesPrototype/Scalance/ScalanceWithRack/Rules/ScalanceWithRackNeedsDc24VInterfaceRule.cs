/*
 * Applies the needs-interface check to a rack-based Scalance device using the interface type given
 * at construction.
 */
using System.Collections.Generic;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.General.Rules;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack.Rules;

internal class ScalanceWithRackNeedsDc24VInterfaceRule : NeedsDc24VInterfaceRuleBase<IScalanceWithRackDevice>
{
    public ScalanceWithRackNeedsDc24VInterfaceRule(Dc24VoltInterfaceType interfaceType) : base(interfaceType)
    {
    }

    /// <summary>
    /// Only the Switch module is checked, so each device yields at most one
    /// NeedsDc24VInterfaceResult.
    /// </summary>
    protected override IEnumerable<IModule> ArticlesToCheck(IScalanceWithRackDevice device)
    {
        yield return device.Switch;
    }
}
