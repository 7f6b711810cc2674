/*
 * Reports an error for each rack of an ET200_PRO device whose article Height property is below the
 * height limit computed for that device. Racks with no Height value are skipped. Each violation
 * carries the rack name, its height and the limit.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    public class RackHeightExceededRule : BaseDeviceRuleEt200Pro
    {
        public RackHeightExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var assignedDevice = GetDevice(deviceGraph);
            var racks = assignedDevice.GetArticlesUnplugged<Rack>(deviceGraph);
            // n counts every rack from 1 in enumeration order, whether it violates or not. An
            // unnamed second rack is therefore reported as Rack 2 even if the first rack passed.
            var n = 1;
            foreach (var rack in racks)
            {
                // The limit depends only on the device and its graph, so every rack is compared
                // with the same value.
                var rackHeight = CalculationService.CalculateValueWithUnit("Limits.DeviceDimension.Height", assignedDevice, deviceGraph).AsDouble();
                var relayBlockHeight = ProductService.GetArticlePropertyValue(rack.Mlfb, "Height");
                var relayBlockHeightValue = relayBlockHeight.AsDouble();
                if (!relayBlockHeight.IsNull && relayBlockHeightValue < rackHeight)
                {
                    var name = "Rack " + n;
                    if (!string.IsNullOrEmpty(rack.Name))
                        name = rack.Name;

                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = assignedDevice, Rule = this,
                        InvolvedObjects = new object[]
                        {
                            name, relayBlockHeightValue, rackHeight
                        }
                    });
                }
                n++;
            }
        }

        public override bool When()
        {
            if(!base.When()) return false;

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
