/*
 * Applies the inherited check for modules left unplugged in a device to S1500 controllers and
 * reports its findings at warning level, as set in the constructor.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule
    {
        public UnpluggedModulesInDeviceRule()
        {
            RuleType = RuleTypes.Warning;
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => d.DeviceTypeId == DeviceTypes.Controller.S1500);
        }
    }
}
