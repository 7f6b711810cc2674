/*
 * For each plugged module of the base device, reports every accessory in the
 * ExLoadGroupCompatibleBaseUnit article group, identified by the module's slot position.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Rules
{
    internal sealed class ExBaseUnitRule : IRule<IEt200SpBaseDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpBaseDevice device)
        {
            foreach (var module in device.PluggedModules)
            {
                foreach (var accessory in module.Accessories())
                {
                    // There is one result per matching accessory, so a module with two such
                    // accessories yields two results with the same slot position.
                    if (accessory.IsMemberOfArticleGroup("ExLoadGroupCompatibleBaseUnit"))
                    {
                        yield return new ExBaseUnitResult(device, module.SlotPositionInRack);
                    }
                }
            }
        }
    }
}
