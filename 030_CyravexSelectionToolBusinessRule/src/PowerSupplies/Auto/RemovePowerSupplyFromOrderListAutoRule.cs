/*
 * Takes unspecified power supplies off the order list on devices whose type is PowerSupply. It
 * clears IsOrder on each ordered accessory whose article maps to the PowerSupply device type, then
 * replaces the device sub-graph in the global graph. Then inserts a RulePassedFact for this rule
 * through FactLocator.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto
{
    public class RemovePowerSupplyFromOrderListAutoRule : BaseDeviceAutoRule
    {
        private bool IsUnspecifiedPowerSupply(Accessory accessory)
        {
            // The lookup ignores edition filtering and checks only for the PowerSupply device
            // type.
            return ProductService.GetDeviceTypeIdsForArticle(accessory.Mlfb, Cyravex.Business.EditionsFilterMode.None).Contains("PowerSupply");
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (solutionGraph == null)
            {
                return;
            }

            foreach (var powerSupply in 
                     deviceGraph
                         .GetAccessories(device)
                         .Where(IsUnspecifiedPowerSupply)
                         .Where(powerSupply => powerSupply.IsOrder))
            {
                powerSupply.IsOrder = false;
            }

            // The sub-graph is replaced even if no accessory was changed.
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<RemovePowerSupplyFromOrderListAutoRule>(), this);
        }

        public override bool When()
        {
            if (base.When())
            {
                IterateDevices(d => d.DeviceTypeId == "PowerSupply");
            }

            return true;
        }
    }
}
