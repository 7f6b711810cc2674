/*
 * Warns about IWLAN_DistanceCalculator devices that either have no Article or whose
 * "WlanConfigurationComplete" property does not read as true. A device gets at most one violation,
 * because the no-article branch returns before the property is checked.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.WlanDistanceCalculator
{
    /// <summary>
    /// Rule that checks if an IWLAN_DistanceCalculator is in valid state
    /// </summary>
    public class DeviceStatusRule : BaseDeviceRule
    {
        public DeviceStatusRule()
        {
            RuleType = RuleTypes.Warning;
        }

        /// <summary>
        /// Converts with the invariant culture; a null value becomes an empty string.
        /// </summary>
        public static string ObjectToString(object value)
        {
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // A device without any article is reported at once, and its configuration flag is not
            // examined.
            if (!device.GetArticlesAllWithOrderOnly<Article>(deviceGraph, false).Any())
            {
                SendViolation(device);
                return;
            }

            string settingApplied = ObjectToString(device.GetProperty("WlanConfigurationComplete"));
            // An empty or missing value counts as false and raises the warning. A bool true
            // becomes "True", parses to true and passes. Text that bool.Parse cannot read, such as
            // "1", throws a FormatException.
            if (!(string.IsNullOrEmpty(settingApplied) ? false : bool.Parse(settingApplied)))
            {
                SendViolation(device);
            }
        }

        /// <summary>
        /// Every violation carries only the device and this rule, with no involved objects.
        /// </summary>
        private void SendViolation(Device device)
        {
            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "IWLAN_DistanceCalculator" == d.DeviceTypeId);
        }
    }
}
