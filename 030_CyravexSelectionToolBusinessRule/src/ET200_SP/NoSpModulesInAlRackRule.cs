/*
 * Flags an ET200_SP device whose Extension racks hold a module that fails the device-type test
 * below. Racks and modules are scanned in order, and the first failing module ends the scan. A
 * device therefore gets at most one error, naming that module.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Rule;

    public class NoSpModulesInAlRackRule : BaseDeviceRuleEt200Sp
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoSpModulesInAlRackRule"/> class.
        /// </summary>
        public NoSpModulesInAlRackRule()
        {
            this.RuleType = "Error";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            // Only racks whose RackType is Extension are examined, so modules in other racks never
            // cause this error.
            IEnumerable<Rack> racks = deviceGraph.GetRacks(device).Where(ra => ra.RackType == "Extension");
            foreach (Rack rack in racks)
            {
                IEnumerable<Module> modules = rack.GetPluggedModules(deviceGraph);
                foreach (Module module in modules)
                {
                    // The device type ids listed for the module's Mlfb, with editions filtering in
                    // Use mode, decide the check.
                    var deviceTypeIds = this.ProductService.GetDeviceTypeIdsForArticle(module.Mlfb, EditionsFilterMode.Use).ToList();
                    bool isSpModule = deviceTypeIds.Any(dt => dt is "ET200_SP");
                    bool rackSupportsSpModule = deviceTypeIds.Any(dt => dt is "ET200_AL");
                    // A module passes only when its list contains both ET200_SP and ET200_AL. For
                    // example, a list holding just ET200_SP fails.
                    if (isSpModule && rackSupportsSpModule)
                    {
                        continue;
                    }

                    this.ConstraintViolations.Add(new()
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { module }
                    });

                    // Returning here skips all remaining modules and racks of this device.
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

            return this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
