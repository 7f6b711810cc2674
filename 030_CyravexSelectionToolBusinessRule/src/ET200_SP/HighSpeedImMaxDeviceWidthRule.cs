/*
 * Flags an ET200_SP device as an error in one case: a module plugged in its racks belongs to
 * article group "ImHighSpeed" and the device's calculated module width exceeds 0.5 m. When selects
 * the ET200_SP devices. OnDeviceSelected then checks in order that the device exists, that a
 * high-speed IM is present and that the width is over the limit, and it returns without a result
 * at the first check that does not hold. A violation carries the device name and the limit as a
 * display value, and the device and its graph are retracted from FactLocator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class HighSpeedImMaxDeviceWidthRule : BaseDeviceRuleEt200Sp
    {

        public HighSpeedImMaxDeviceWidthRule()
        {
            RuleType = "Error";
        }

        private bool CheckModulesForHighSpeedIm(IEnumerable<Module> pluggedModules)
        {
            // Any stops at the first module in the group, and an empty set of plugged modules
            // yields false, so the rule then records nothing.
            return pluggedModules.Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "ImHighSpeed"));
        }

        private bool DeviceContainsHighSpeedIm(Device device, ISolutionGraph deviceGraph)
        {
            var plugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
            return CheckModulesForHighSpeedIm(plugged);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (device == null)
            {
                return;
            }

            if (!DeviceContainsHighSpeedIm(device, deviceGraph))
            {
                return;
            }

            var maximalWidthInMm = CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph);

            // A width equal to the limit passes: exactly 0.5 m returns here, while 0.51 m goes on
            // to the violation.
            if (maximalWidthInMm <= MaxDeviceWidth)
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    device.Name,
                    MaxDeviceWidth.AsDisplayValue(null, false)
                }
            });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            var iterateDevices = IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            return iterateDevices;
        }

        private static readonly ValueWithUnit MaxDeviceWidth = ValueWithUnit.Create(0.5, Unit.Meter);
    }
}
