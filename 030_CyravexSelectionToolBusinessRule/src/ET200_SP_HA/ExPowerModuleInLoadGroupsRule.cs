/*
 * Applies the inherited Ex power module load group check only when the base condition holds and
 * IterateDevices matches an ET200_SP_HA device.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class ExPowerModuleInLoadGroupsRule : BaseExPowerModuleInLoadGroupsRule
    {
        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        }
    }
}
