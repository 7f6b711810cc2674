/*
 * Yields one OtherModuleThanBaseUnitCoverAfterValveTerminalResult per valve terminal that fails
 * the ValveTerminalBase check against the device racks. The override below limits the allowed
 * following modules to the BaseUnitCover group.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules
{
    internal sealed class OtherModuleThanCoverModuleAfterValveTerminalRule : ValveTerminalBase, IRule<IEt200SpHaDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpHaDevice device) =>
            device.PluggedModules
                  .Where(IsValveTerminal)
                  .Where(module => !IsSpecificAllowedModuleAfterValveTerminal(module, device.Racks))
                  .Select(_ => new OtherModuleThanBaseUnitCoverAfterValveTerminalResult(device));

        protected override bool IsAllowedModule(IIdentifiable module) =>
            module.IsMemberOfArticleGroup("BaseUnitCover");
    }
}
