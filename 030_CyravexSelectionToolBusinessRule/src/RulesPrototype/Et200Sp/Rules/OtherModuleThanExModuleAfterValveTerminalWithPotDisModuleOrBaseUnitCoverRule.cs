/*
 * Yields one result per plugged valve terminal that fails the base class's check of what follows
 * it in the racks. The check uses the broader allowed set defined here.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;

internal sealed class OtherModuleThanExModuleAfterValveTerminalWithPotDisModuleOrBaseUnitCoverRule : ValveTerminalBase, IRule<IEt200SpDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpDevice device)
    {
        var valveTerminals = device.PluggedModules.Where(IsValveTerminal);

        // Where and Select are deferred, so the check runs on enumeration, and several failing
        // terminals give several identical results.
        return valveTerminals
            .Where(module => !IsExModuleAfterValveTerminalWithAllowedSpecificModules(module, device.Racks))
            .Select(_ => new OtherModuleThanExModuleAfterValveTerminalWithPotDisModuleOrBaseUnitCoverResult(device));
    }

    /// <summary>
    /// A module in any one of the PotModule, BaseUnitCover, ValveTerminal or MotorStarter groups
    /// passes.
    /// </summary>
    protected override bool IsAllowedModule(IIdentifiable module)
    {
        return module.IsMemberOfArticleGroup("PotModule") || 
               module.IsMemberOfArticleGroup("BaseUnitCover") ||
               module.IsMemberOfArticleGroup("ValveTerminal") ||
               module.IsMemberOfArticleGroup("MotorStarter");
    }
}
