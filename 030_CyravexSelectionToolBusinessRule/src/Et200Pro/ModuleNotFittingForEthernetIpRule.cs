/*
 * For each ET200_PRO device that When selects, checks whether any module from the
 * "Interfacemodule" and "EthernetIp" article groups is plugged into its racks. If one is, it
 * collects the plugged modules that are neither interface modules nor members of
 * "AvailableForEthernetIp". When any exist, one error violation is added for the device naming the
 * first of them, and then the device and its graph are retracted from the FactLocator.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    /// <summary>
    /// Reports an error if an Ethernet Ip module is plugged in a rack of an ET200Pro solution device and another plugged module is not available for Ethernet Ip.
    /// </summary>
    public class ModuleNotFittingForEthernetIpRule : BaseDeviceRuleEt200Pro
    {
        /// <inheritdoc />
        public ModuleNotFittingForEthernetIpRule()
        {
            RuleType = "Error";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // GetDevice can return null, and then there is nothing to check for this graph.
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            List<string> ethernetIpModuleArticleGroups = new List<string> { "Interfacemodule", "EthernetIp" };
            var ethernetIpPluggedModules = device.GetPluggedModulesInRacksByArticleGroups(ethernetIpModuleArticleGroups, deviceGraph, ProductService, true);

            // Without an Ethernet IP module nothing can conflict, so the module scan below is
            // skipped.
            if (!ethernetIpPluggedModules.Any())
            {
                return;
            }

            // Interface modules are exempt from the check. Example: an EthernetIp interface
            // module, a module A in AvailableForEthernetIp and a module B in neither group give
            // the list [B].
            var noEtIpPluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Where(mod => !ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule")
                                                                                                            && !ProductService.IsMemberOfArticleGroup(mod.Mlfb, "AvailableForEthernetIp"))
                                                                                            .ToList();
            if (!noEtIpPluggedModules.Any())
            {
                return;
            }

            // Only the first offending module is attached, so a device gets one violation however
            // many modules fail.
            ConstraintViolations.Add(new RuleConstraintViolation(device, this)
            {
                InvolvedObjects = new object[] { noEtIpPluggedModules.First() }
            });
            // Retracting happens only after a violation has been recorded; a passing device stays
            // as it is.
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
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
