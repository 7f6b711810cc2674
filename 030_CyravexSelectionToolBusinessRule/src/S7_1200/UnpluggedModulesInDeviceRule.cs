/*
 * Runs the shared check of BaseUnpluggedModulesInDeviceRule on S7_1200 devices and reports its
 * findings with rule type "Warning".
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200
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
            // The device-type filter is applied only after the base condition holds.
            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }
    }
}
