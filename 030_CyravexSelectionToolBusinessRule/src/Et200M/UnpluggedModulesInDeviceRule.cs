/*
 * Applies the shared unplugged-modules check to ET200M devices as a warning. When requires the
 * base conditions first and then matches devices on the ET200_M type id.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
    public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule
    {
        public UnpluggedModulesInDeviceRule()
        {
            RuleType = Cyravex.Rule.RuleTypes.Warning;
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }
    }
}
