/*
 * Reports an error for a failsafe ET200_MP device whose plugged modules include an Interfacemodule
 * but none in the ImStandard or HighFeature groups. Each check returns early. A null device, a
 * falsy Failsafe value, no plugged modules or no interface module all produce nothing. After a
 * violation, the device and its graph are retracted from FactLocator.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class FailsafeDeviceWithBasicImRule : BaseDeviceRuleEt200Mp
    {
        public FailsafeDeviceWithBasicImRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// True if any Module is plugged in the device's racks, whatever its article group.
        /// </summary>
        private static bool HasDeviceModulesPlugged(ISolutionGraph deviceGraph, Device device)
        {
            return device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any();
        }

        private bool HasPluggedMemberOfArticleGroup(ISolutionGraph deviceGraph, Device device, string articleGroup)
        {
            return device.GetPluggedModulesInRacksByArticleGroup(articleGroup, deviceGraph, ProductService).Any();
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            if (device["Failsafe"].IsFalsy())
            {
                return;
            }

            if (!HasDeviceModulesPlugged(deviceGraph, device))
            {
                return;
            }

            if (!HasPluggedMemberOfArticleGroup(deviceGraph, device, "Interfacemodule"))
            {
                return;
            }

            // A standard or high-feature module anywhere in the racks is enough to pass; it does
            // not have to be the interface module itself.
            if (HasPluggedMemberOfArticleGroup(deviceGraph, device, "ImStandard"))
            {
                return;
            }

            if (HasPluggedMemberOfArticleGroup(deviceGraph, device, "HighFeature"))
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }
    }
}
