/*
 * Yields a PowerBusIncompatibleResult, carrying the owning module's slot position, for each device
 * terminal block in the PowerbusIncompatible group.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules
{
    internal class TerminalBlockPowerBusIncompatibleRule : IRule<IEt200SpHaDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpHaDevice device) =>
            device.TerminalBlocks.Where(terminalBlock =>
                      terminalBlock.IsMemberOfArticleGroup("PowerbusIncompatible"))
                  .Select(terminalBlock =>
                      new PowerBusIncompatibleResult(device, terminalBlock.Module.SlotPositionInRack));
    }
}
