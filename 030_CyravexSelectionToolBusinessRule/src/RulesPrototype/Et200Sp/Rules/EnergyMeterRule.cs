/*
 * Yields one EnergyMeterResult, carrying the slot position, for each plugged module in the
 * EnergyMeter article group, in the order PluggedModules returns them. A device without such
 * modules yields nothing.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    #nullable enable
    internal sealed class EnergyMeterRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            foreach (var module in device.PluggedModules)
            {
                if(module.IsMemberOfArticleGroup("EnergyMeter"))
                    yield return new EnergyMeterResult(device, module.SlotPositionInRack);
            }
        }
    }
}
