/*
 * A result that reports how many base carriers are plugged on an ET200SP device, as the count
 * computed by PluggedBaseCarriersRule.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results
{
    internal class PluggedBaseCarriersCountResult : BaseResult
    {
        public PluggedBaseCarriersCountResult(IEt200SpDevice device, int pluggedBaseCarriers) : base(device)
        {
            Device = device;
            PluggedBaseCarriers = pluggedBaseCarriers;
        }

        public IEt200SpDevice Device { get; }
        public int PluggedBaseCarriers { get; }
    }
}
