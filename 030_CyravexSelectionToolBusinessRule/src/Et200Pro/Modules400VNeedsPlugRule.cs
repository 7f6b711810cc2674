/*
 * For each ET200_PRO device, walks the modules of the "Module400V" article group that are plugged
 * in its racks and checks each module's accessories for a SupplyPlug or a BridgePlug. The first
 * module that has neither yields an error violation naming the module and its incoming slot. The
 * device and its graph are then retracted and the scan stops, so a device gets at most one such
 * violation per run.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    /// <summary>
    /// The rule checks all modules that are in the article group "Module400V" for an accessory that is a "SupplyPlug" or a "BridgePlug" and raise the rule violation if the accessory can not be found.
    /// </summary>
    public class Modules400VNeedsPlugRule : BaseDeviceRuleEt200Pro
    {
        /// <inheritdoc />
        public Modules400VNeedsPlugRule()
        {
            RuleType = "Error";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }
            var plugged400VModules = device.GetPluggedModulesInRacksByArticleGroup("Module400V", deviceGraph, ProductService);

            foreach (var module400 in plugged400VModules)
            {
                // The accessories are materialised once because the two Any calls below each
                // enumerate them.
                var accessories = module400.GetAccessories(deviceGraph).ToList();
                // Either plug group is enough: a module with only a BridgePlug accessory passes,
                // and one with no accessories fails.
                var plugsFound = accessories.Any(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "SupplyPlug"))
                                 || accessories.Any(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "BridgePlug"));

                if (!plugsFound)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { module400, module400.GetSlotIncoming(deviceGraph) }
                    });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    // Returning here stops the remaining 400V modules from being checked once one
                    // violation exists.
                    return;
                }
            }
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
