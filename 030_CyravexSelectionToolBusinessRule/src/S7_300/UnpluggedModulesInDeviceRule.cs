using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Attributes;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    /// <summary>
    /// Business: UnpluggedModulesInDeviceRule
    /// </summary>
    [Description("get warning if there are unplugged modules in device.")]
    public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule
    {
        /// <summary>
        /// Defines the type of rule.
        /// </summary>
        public UnpluggedModulesInDeviceRule()
        {
            RuleType = "Warning";
        }

        /// <inheritdoc/>
        public override bool When()
        {
            // Only the device type is added here; all other conditions come from the base rule.
            if (!base.When())
            {
                return false;
            }

            // check if correct device was selected
            if (!IterateDevices(d => "S7_300" == d.DeviceTypeId))
            {
                return false;
            }

            return true;
        }
    }
}
