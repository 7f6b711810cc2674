/*
 * Flags a ScalanceX500 device whose Extension racks include more power-supply racks than its
 * central rack permits. The limit comes from the MaxPowerSupplyRacks property of the first
 * unplugged rack of type "Central". Power-supply racks are unplugged Extension racks in the
 * Powermodule article group. If the count exceeds the limit, a violation naming the central rack
 * and the limit is added, and both the device and its graph are retracted.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX500
{
    public class ReachedMaxPowerSupplyRule : BaseDeviceRuleScalanceX500
    {
        public ReachedMaxPowerSupplyRule()
        {
            RuleType = "Error";
        }

        private bool IsRackPowerSupply(Rack rack)
        {
            const string POWER_SUPPLY_ARTICLE_GROUP = "Powermodule";
            return ProductService.IsMemberOfArticleGroup(rack.Mlfb, POWER_SUPPLY_ARTICLE_GROUP);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if(deviceGraph == null)
            {
                return;
            }

            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Without a central rack there is no limit to compare against, and the device is not
            // checked.
            var centralRack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault(rack => rack.RackType == "Central");
            if(null == centralRack)
            {
                return;
            }

            var maxPowerSupply = ProductService.GetArticlePropertyValue(centralRack.Mlfb, "MaxPowerSupplyRacks").AsInt();
            var powerSupply = device.GetArticlesUnplugged<Rack>(deviceGraph)
                                    .Where(ra => ra.RackType == "Extension")
                                    .Where(IsRackPowerSupply).Count();

            // Equal counts are allowed: with a limit of 2, two power-supply racks pass and a third
            // raises the violation.
            if (powerSupply <= maxPowerSupply)
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    centralRack,
                    maxPowerSupply
                }
            });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            return base.When() &&
                   IterateDevices(d => "ScalanceX500" == d.DeviceTypeId);
        }
    }
}
