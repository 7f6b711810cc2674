/*
 * Counts the base carriers on a device by summing ProposedOrderQuantity over every accessory of
 * every plugged module whose "BuType" is "BaseCarrier".
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    internal class PluggedBaseCarriersRule : IRule<IEt200SpDevice>
    {
        private static readonly ValueWithUnit BaseCarrier = "BaseCarrier".As(Unit.String);

        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            var pluggedBaseCarriers = device.PluggedModules
                .SelectMany(m => m.Accessories())
                .Where(IsBaseCarrier)
                .Sum(b => b.ProposedOrderQuantity);
            // Exactly one result is always yielded, even when the count is 0. For example, carrier
            // quantities of 1 and 2 on two modules give 3.
            yield return new PluggedBaseCarriersCountResult(device, pluggedBaseCarriers);
        }

        private static bool IsBaseCarrier(IAccessory a)
        {
            var baseCarrierType = a.GetArticlePropertyValueWithUnit("BuType");
            return baseCarrierType == BaseCarrier;
        }
    }
}
