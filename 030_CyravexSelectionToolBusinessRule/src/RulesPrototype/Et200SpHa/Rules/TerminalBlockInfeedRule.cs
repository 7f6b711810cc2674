/*
 * Yields one InfeedResult for each terminal-block accessory across all plugged modules, with its
 * flag taken from the block's Einspeisung property.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules
{
    internal class TerminalBlockInfeedRule : IRule<IEt200SpHaDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpHaDevice device)
        {
            foreach (var module in from x in device.PluggedModules from m in x.Accessories() where m.IsMemberOfArticleGroup("Terminalblock") select m)
            {
                // This is an exact, case-sensitive comparison with "Mit"; any other value gives
                // false.
                var withInfeed = module.GetArticlePropertyValue("Einspeisung") == "Mit";
                yield return new InfeedResult(device, withInfeed);
            }
        }
    }
}
