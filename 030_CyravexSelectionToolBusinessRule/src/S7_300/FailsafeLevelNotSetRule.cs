/*
 * Warns when an S7_300 device has a rack module from article group SeparatorModuleRequired while
 * the device's FailsafeType value is a null or empty string.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class FailsafeLevelNotSetRule : BaseDeviceRuleS7300
    {
        public FailsafeLevelNotSetRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            foreach (var module in device.GetPluggedModulesInRacksByArticleGroup("SeparatorModuleRequired", deviceGraph, ProductService))
            {
                // The value read belongs to the device, not the module, so the test gives the same
                // answer on every pass. The break keeps it to one warning, naming the first
                // matching module.
                device.TryGetValue("FailsafeType", out object failsafeLevelTypeUser);
                if (ObjectHelper.IsStringAndNullOrEmpty(failsafeLevelTypeUser))
                {
                    ConstraintViolations.Add(new Rule.RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { module } });
                    break;
                }
            }
        }

        public override bool When()
        {
            if (base.When())
            {
                return IterateDevices(d => "S7_300" == d.DeviceTypeId);
            }
            return false;
        }
    }
}
