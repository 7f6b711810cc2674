/*
 * Raises an error for a SizerDriveSystem device whose current name differs from the name stored in
 * its SizerDeviceName property, and retracts that device from the fact locator. A missing, empty
 * or non-string stored name turns the check off.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Graph;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.DriveTechnology
{
    public class SizerDeviceNameChangeNotAllowedRule
        :PureBaseDeviceRule
    {
        public SizerDeviceNameChangeNotAllowedRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var sizerDeviceName = device.GetProperty("SizerDeviceName") as string;

            if (string.IsNullOrEmpty(sizerDeviceName))
            {
                return;
            }

            // InvariantCulture comparison is case-sensitive, so a stored name "Axis1" against a
            // device named "axis1" still raises the error.
            if (string.Equals(device.Name, sizerDeviceName, StringComparison.InvariantCulture))
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation() { Object = device, Rule = this });
            FactLocator.Retract(device);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "SizerDriveSystem" == d.DeviceTypeId);
        }
    }
}
