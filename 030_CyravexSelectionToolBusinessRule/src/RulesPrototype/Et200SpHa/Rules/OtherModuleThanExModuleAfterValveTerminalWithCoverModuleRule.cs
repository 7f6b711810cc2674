/*
 * Yields one result per valve terminal that fails ValveTerminalBase's ex-module check against the
 * device racks. The override below treats BaseUnitCover, ValveTerminal and MotorStarter modules as
 * allowed.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules
{
    internal sealed class OtherModuleThanExModuleAfterValveTerminalWithCoverModuleRule : ValveTerminalBase,
        IRule<IEt200SpHaDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpHaDevice device) =>
            device.PluggedModules
                  .Where(IsValveTerminal)
                  .ToList()
                  .Where(module => !IsExModuleAfterValveTerminalWithAllowedSpecificModules(module, device.Racks))
                  .Select(_ => new OtherModuleThanExModuleAfterValveTerminalWithBaseUnitCoverResult(device));

        protected override bool IsAllowedModule(IIdentifiable module) =>
            module.IsMemberOfArticleGroup("BaseUnitCover") || 
            module.IsMemberOfArticleGroup("ValveTerminal") ||
            module.IsMemberOfArticleGroup("MotorStarter");
    }
}
