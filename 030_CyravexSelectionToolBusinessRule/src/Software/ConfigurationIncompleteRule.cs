/*
 * Warns about software devices whose "ConfigurationIncomplete" key is missing or true. When
 * selects devices whose type id is in DeviceTypes.Software. OnDeviceSelected skips a fixed list of
 * ignored types and reads the flag as a nullable boolean.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Software
{
    /// <summary>
    /// Rule that checks if software configuration is incomplete
    /// </summary>
    public class ConfigurationIncompleteRule : PureBaseDeviceRule
    {
        /// <summary>
        /// List&lt;string&gt;.Contains compares ordinally and case-sensitively, so a type id must
        /// match an entry exactly to be ignored.
        /// </summary>
        private readonly List<string> _ignoredDeviceTypes = new List<string>
        {
            "RuntimeOptions",
            "RuntimeOptionsCPU",
            "SimaticModbusSoftware",
            "SimaticNetSoftware",
            "SiplusRic",
            "EnergyManager",
            "EnergySuite",
            "TIAPortalSubscriptions"
        };

        public ConfigurationIncompleteRule()
        {
            RuleType = RuleTypes.Warning;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (_ignoredDeviceTypes.Contains(device.DeviceTypeId))
            {
                return;
            }

            var configurationIncomplete = device.GetKeyValueAsBoolean("ConfigurationIncomplete");
            // A missing value counts as incomplete: null gives a violation, true gives a
            // violation, and only false passes.
            if (configurationIncomplete.HasValue == false || configurationIncomplete.Value)
            {
                ConstraintViolations.Add(
                    new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this
                    });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The software type set is fetched again for each device the predicate checks.
            return IterateDevices(d => (DeviceTypes.Software.GetAll().Contains(d.DeviceTypeId)));
        }
    }
}
