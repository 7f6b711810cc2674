/*
 * Groups plugged modules by slot position and yields one ModulesPerSlotResult per occupied slot,
 * carrying the slot number and all its modules; two modules in slot 3 give one result holding
 * both.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules
{
    internal class ModulePluggedRule : IRule<IEt200SpHaDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpHaDevice input) =>
            input.PluggedModules
                 .GroupBy(module => module.SlotPositionInRack)
                 .Select(grp => new ModulesPerSlotResult(grp.Key, grp, input));
    }
}
