/*
 * Keeps the order-list quantity of the base-carrier I/O socket accessory in step with the number
 * of plugged base carriers. It sums the plugged counts over all matching results, derives the
 * socket count by ceiling division and hands it to the accessories updater, which adds, changes or
 * removes the order line.
 */
using System;
using System.Linq;

using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;


namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Enforcers
{
    internal class IOSocketsEnforcer : IEnforcer
    {
        /// <summary>
        /// Divisor for the ceiling division below: each started block of this many plugged base
        /// carriers needs one more socket unit.
        /// </summary>
        private const int IoSocketCount = 340;

        private readonly IOrderListAccessoriesUpdater _orderListUpdater;
        private readonly IStaticProductDataEt200Sp _productData;

        public string OldRuleId => null;
        public PriorityGroup PriorityGroup => PriorityGroups.Accessory;

        public IOSocketsEnforcer(IOrderListAccessoriesUpdater orderListUpdater, IStaticProductDataEt200Sp productData)
        {
            _orderListUpdater = orderListUpdater;
            _productData = productData;
        }

        public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
        {
            var pluggedBaseCarriers = results.OfType<PluggedBaseCarriersCountResult>()
                                             .Sum(result => result.PluggedBaseCarriers);

            // With no plugged carriers the updater gets 0, which removes an auto-added socket line
            // if one exists and otherwise adds nothing.
            if (pluggedBaseCarriers == 0)
            {
                _orderListUpdater.AdjustAccessoryCount(_productData.BaseCarrierIoSocketMlfb, 0, graph);
                return;
            }
            
            // The double cast avoids integer division: 1 carrier gives 1, 340 give 1, 341 give 2.
            var totalRequiredCount = (int)Math.Ceiling(pluggedBaseCarriers / (double)IoSocketCount);
            _orderListUpdater.AdjustAccessoryCount(
                _productData.BaseCarrierIoSocketMlfb, totalRequiredCount, graph);
        }
    }
}
