/*
 * Yields one result, carrying the slot position, for each plugged module that belongs to both the
 * ExModule and the Powermodule article groups; being in only one of them is not enough.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Rules
{
    internal sealed class ExPowerModuleRule : IRule<IEt200SpBaseDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpBaseDevice device)
        {
            foreach (var module in device.PluggedModules)
            {
                if (module.IsMemberOfArticleGroup("ExModule") && module.IsMemberOfArticleGroup("Powermodule"))
                {
                    yield return new ExPowerModuleResult(device, module.SlotPositionInRack);
                }
            }
        }
    }
}
