/*
 * Warns when an ET200_ISP device asks for a redundant power supply but has only one plugged.
 * OnDeviceSelected does no checking itself; it stores each graph and device as a two-element array
 * in WhenResults. Then reads those arrays back and counts the PowerSupply modules plugged in
 * racks. It raises a violation on the single power supply when the RedundantPowerSupply property
 * equals bool.TrueString.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class NoRedundantPowerSupplyRule : BaseDeviceRuleEt200Isp
    {
        public NoRedundantPowerSupplyRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (deviceGraph is null)
            {
                return;
            }

            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Order matters: Then expects the graph at index 0 and the device at index 1.
            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
        }

        public override void Then()
        {
            foreach (var whenResult in GetWhenResultObjects<object[]>())
            {
                // Entries of another length or with other types are skipped rather than raising an
                // error.
                if (whenResult.Length != 2)
                {
                    continue;
                }

                if (whenResult[0] is not ISolutionGraph deviceGraph || whenResult[1] is not Device device)
                {
                    continue;
                }

                var powerSupplyModules = GetPluggedPowerSupplies(deviceGraph, device);
                // Warns only with exactly one power supply and the flag set. Zero or two or more
                // supplies do not warn, and neither does a missing flag or any other string.
                if (powerSupplyModules.Any() && device["RedundantPowerSupply"] as string == bool.TrueString && powerSupplyModules.Count() == 1)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation { Parent = device, Object = powerSupplyModules.FirstOrDefault(), Rule = this });
                }
            }
        }

        private IEnumerable<Module> GetPluggedPowerSupplies(ISolutionGraph deviceGraph, Device device)
        {
            return SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, ["PowerSupply"], deviceGraph,
                                                                                 ProductService);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
