/*
 * Applies the inherited unplugged-module check to ET200_S devices only, at Warning severity. When
 * needs the base condition to pass before it filters devices by DeviceTypeId.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule
    {
        public UnpluggedModulesInDeviceRule()
        {
            RuleType = "Warning";
        }
        public override bool When()
        {
            if (!base.When()) return false;
            return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
