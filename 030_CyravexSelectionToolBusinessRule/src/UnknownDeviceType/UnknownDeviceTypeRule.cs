/*
 * Raises an info for each device whose type id is "UnknownDeviceType". It reports the type stored
 * in the device's "OriginalDeviceType" property when there is one.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.UnknownDeviceType
{
    /// <summary>
    /// Rule that checks if device is unknown
    /// </summary>
    public class UnknownDeviceTypeRule : BaseDeviceRule
    {
        public UnknownDeviceTypeRule()
        {
            RuleType = RuleTypes.Info;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // The "as string" cast gives null when the property is missing or is not a string.
            string originalDeviceType = device.GetProperty("OriginalDeviceType") as string;
            // For a null or empty value the code falls back to DeviceTypeId, which is always
            // "UnknownDeviceType" for the devices When selects.
            string deviceType = String.IsNullOrEmpty(originalDeviceType) ? device.DeviceTypeId : originalDeviceType;

            ConstraintViolations.Add(new RuleConstraintViolation(device, this) { InvolvedObjects = new object[] { deviceType } });
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => ("UnknownDeviceType" == d.DeviceTypeId));
        }
    }
}
