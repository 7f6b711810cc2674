/*
 * Yields one result per plugged valve terminal that fails
 * IsSpecificAllowedModuleAfterValveTerminal. It has the same shape as the Ex-module rule but uses
 * a narrower allowed set.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;

internal sealed class OtherModuleThanPotDisModuleOrBaseUnitCoverAfterValveTerminalRule : ValveTerminalBase, IRule<IEt200SpDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpDevice device)
    {
        var valveTerminals = device.PluggedModules.Where(IsValveTerminal);

        return valveTerminals
            .Where(module => !IsSpecificAllowedModuleAfterValveTerminal(module, device.Racks))
            .Select(_ => new OtherModuleThanPotDisModuleOrBaseUnitCoverAfterValveTerminalResult(device));
    }
               
    /// <summary>
    /// Only PotModule and BaseUnitCover pass here, so a ValveTerminal or MotorStarter that the
    /// Ex-module rule accepts does not pass this hook.
    /// </summary>
    protected override bool IsAllowedModule(IIdentifiable module)
    {
        return module.IsMemberOfArticleGroup("PotModule") || module.IsMemberOfArticleGroup("BaseUnitCover");
    }
}
