/*
 * Reports a ScalanceXR300 device whose extension racks in the Powermodule article group exceed the
 * MaxPowerSupplyRacks value of its first central rack. A device with no central rack is not
 * checked. On a violation, the rule adds an error naming the central rack and the limit, then
 * retracts both the device and its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300
{
    public class ReachedMaxPowerSupplyRule : BaseDeviceRuleScalanceXR300
    {
        public ReachedMaxPowerSupplyRule()
        {
            RuleType = "Error";
        }

        private bool IsRackPowerSupply(Rack rack)
        {
            return ProductService.IsMemberOfArticleGroup(rack.Mlfb, "Powermodule");
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
            {
                return;
            }

            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Only the first central rack sets the limit.
            var centralRack = device.GetArticlesUnplugged<Rack>(deviceGraph)
                .FirstOrDefault(rack => rack.RackType == "Central");
            if (null == centralRack)
            {
                return;
            }

            var maxPowerSupplies = ProductService.GetArticlePropertyValue(centralRack.Mlfb, "MaxPowerSupplyRacks")
                .AsInt();
            // Central racks, and extension racks outside the Powermodule group, are not counted.
            var connectedPowerSupplies = device.GetArticlesUnplugged<Rack>(deviceGraph)
                .Where(ra => ra.RackType == "Extension")
                .Where(IsRackPowerSupply).Count();

            // Equal counts pass: with a limit of 2, two power supply extension racks are fine and
            // three raise the error.
            if (connectedPowerSupplies <= maxPowerSupplies)
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] {centralRack, maxPowerSupplies}
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ScalanceXR300" == d.DeviceTypeId);
        }
    }
}
