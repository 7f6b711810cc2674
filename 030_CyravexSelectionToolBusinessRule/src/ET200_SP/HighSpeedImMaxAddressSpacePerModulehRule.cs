/*
 * Warns on an ET200_SP device that has a module in the "ImHighSpeed" article group and any plugged
 * module whose "AdressSpace" property exceeds 32 bytes. The device name goes into the violation as
 * its involved object. Both checks fetch the plugged modules separately, once per call.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class HighSpeedImMaxAddressSpacePerModulehRule : BaseDeviceRuleEt200Sp
    {
        /// <summary>
        /// The comparison below uses a strict greater-than, so 32 bytes passes and 33 bytes
        /// triggers the warning.
        /// </summary>
        private static readonly ValueWithUnit MaxModuleAddressSpace =
            ValueWithUnit.Create(32, Unit.Byte);

        public HighSpeedImMaxAddressSpacePerModulehRule()
        {
            RuleType = "Warning";
        }

        /// <summary>
        /// Any stops at the first module found in the "ImHighSpeed" group.
        /// </summary>
        private bool CheckModulesForHighSpeedIm(IEnumerable<Module> pluggedModules) =>
            pluggedModules.Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "ImHighSpeed"));

        private bool CheckModulesForMaxAddressSpace(IEnumerable<Module> pluggedModules)
        {
            foreach (var module in pluggedModules)
            {
                // Every module that has an address space value is compared; if none exceeds the
                // limit, or no module has one, the result is false.
                var adressSpace = ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpace");
                if (!adressSpace.IsNull && adressSpace > MaxModuleAddressSpace)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Scans the modules plugged in all racks of the device, not only those next to the
        /// high-speed module.
        /// </summary>
        private bool CheckModulesMaxAddressSpace(Device device, ISolutionGraph deviceGraph)
        {
            var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
            return CheckModulesForMaxAddressSpace(pluggedModules);
        }

        private bool DeviceContainsHighSpeedIm(Device device, ISolutionGraph deviceGraph)
        {
            var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
            return CheckModulesForHighSpeedIm(pluggedModules);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            // The address-space scan runs only when a high-speed module is present. Without one,
            // there is no warning, whatever the address sizes.
            if (!DeviceContainsHighSpeedIm(device, deviceGraph))
                return;

            if (!CheckModulesMaxAddressSpace(device, deviceGraph))
                return;

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] {device.Name}
            });
        }

        public override bool When()
        {
            if (!base.When())
                return false;
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
