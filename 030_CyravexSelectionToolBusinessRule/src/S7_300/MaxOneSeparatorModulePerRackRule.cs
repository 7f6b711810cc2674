/*
 * Reports an error when any single rack of an S7_300 device holds more than one module of the
 * SeparatorModule group. Racks are scanned slot by slot. The first second separator found adds one
 * violation, retracts the device and its graph, and ends the check.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class MaxOneSeparatorModulePerRackRule : BaseDeviceRuleS7300
    {
        public MaxOneSeparatorModulePerRackRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);

            foreach (var rack in racks.ToList())
            {
                var slots = rack.GetSlots(deviceGraph, false);
                // The count restarts for each rack, so one separator in each of two racks passes.
                var separatorCount = 0;

                foreach (var slot in slots)
                {
                    var module = slot.PluggedModule(deviceGraph);

                    if (null == module)
                    {
                        continue;
                    }

                    if (!ProductService.IsMemberOfArticleGroup(module.Mlfb, "SeparatorModule"))
                    {
                        continue;
                    }

                    ++separatorCount;
                    // The first separator in a rack only raises the count to 1 and the scan goes
                    // on. The second raises it to 2 and triggers the violation.
                    if (separatorCount <= 1)
                    {
                        continue;
                    }

                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this
                    });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    return;
                }
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(target => "S7_300" == target.DeviceTypeId);
        }
    }
}
