/*
 * Warns for IWLAN devices unless their ConfigurationIncomplete value reads as false.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Iwlan
{
    public class ConfigurationIncompleteRule : PureBaseDeviceRule
    {
        public ConfigurationIncompleteRule()
           : base()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var isIncompleteCinfiguration = device.GetKeyValueAsBoolean("ConfigurationIncomplete");
            // A null result, meaning the value is missing or not readable as a boolean, counts as
            // incomplete, the same as true.
            if (isIncompleteCinfiguration == null || isIncompleteCinfiguration == true)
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
            if (!base.When()) return false;

            return IterateDevices(d => d.DeviceTypeId == "IWLAN");
        }
    }
}
