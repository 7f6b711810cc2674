/*
 * Reports an error when an extension rack of an S7_300 device holds both a power supply and an
 * IM365 module, found by scanning each extension rack slot by slot. Devices with at most one rack
 * are skipped. The first offending rack ends the check after adding one violation and retracting
 * the device and its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class Im365WithPowerSupplyRule : BaseDeviceRuleS7300
    {
        public Im365WithPowerSupplyRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

            // With zero or one rack the method returns at once, even if that single rack is an
            // extension rack.
            if (racks.Count() <= 1)
            {
                return;
            }

            foreach (var rack in racks.Where(ra => ra.RackType == "Extension"))
            {
                var im365InRack = false;
                var powerSupplyInRack = false;

                foreach (var slot in rack.GetSlots(deviceGraph, false))
                {
                    var pluggedModule = slot.PluggedModule(deviceGraph);

                    if (null == pluggedModule)
                    {
                        continue;
                    }

                    if (ProductService.IsMemberOfArticleGroup(pluggedModule.Mlfb, "PowerSupply"))
                    {
                        powerSupplyInRack = true;
                        continue;
                    }

                    if (ProductService.IsMemberOfArticleGroup(pluggedModule.Mlfb, "Im365"))
                    {
                        im365InRack = true;
                        // The scan stops at the first IM365, so only power supplies in earlier
                        // slots count. Slots [PowerSupply, Im365] give a violation, while [Im365,
                        // PowerSupply] do not.
                        break;
                    }
                }

                if (!im365InRack || !powerSupplyInRack)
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

        public override bool When()
        {
            return base.When() && IterateDevices(target => "S7_300" == target.DeviceTypeId);
        }
    }
}
