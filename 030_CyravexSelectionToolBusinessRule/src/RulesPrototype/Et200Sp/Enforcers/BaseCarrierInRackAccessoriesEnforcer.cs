/*
 * Sets the generated count of each base-carrier accessory on an ET 200SP device from the plugged
 * base-carrier count results. Each such result gives its device one of every accessory if it has
 * plugged base carriers, and zero if it has none. The accessory list is read once from the product
 * data at construction and reused on every Execute call.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Enforcers
{
    internal class BaseCarrierInRackAccessoriesEnforcer : IEnforcer
    {
        /// <summary>
        /// The same accessory set is adjusted on every device, so adding an entry in the product
        /// data affects all devices.
        /// </summary>
        private readonly IEnumerable<string> _accessoriesForBaseCarrier;
      public string OldRuleId => null;

       public PriorityGroup PriorityGroup => PriorityGroups.Accessory;

        public BaseCarrierInRackAccessoriesEnforcer(IStaticProductDataEt200Sp productData)
        {
            _accessoriesForBaseCarrier = productData.BaseCarrierServerAccessories;
        }

        public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
        {
            var pluggedBaseCarriersCountResults = results.Of<PluggedBaseCarriersCountResult>();

            foreach (var pluggedBaseCarriersCountResult in pluggedBaseCarriersCountResults)
            {
                AddOrRemoveAccessories(pluggedBaseCarriersCountResult);
            }
        }

        private void AddOrRemoveAccessories(PluggedBaseCarriersCountResult result)
        {
            var device = result.Device;
            // Only presence matters here. For example, 1 or 7 plugged base carriers both give a
            // count of 1, while 0 gives 0, so a device without base carriers is passed 0 rather
            // than skipped.
            var containsBaseCarriersInRack = result.PluggedBaseCarriers > 0;
            AdjustAccessoriesCount(device, containsBaseCarriersInRack ? 1 : 0);
        }

        private void AdjustAccessoriesCount(IEt200SpDevice device, int count)
        {
            _accessoriesForBaseCarrier.ForEach(a => device.AdjustGeneratedAccessoryCount(a, count));
        }
    }
}
