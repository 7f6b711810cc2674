/*
 * Runs the shared own-load-group check for valve terminals only when its base condition holds and
 * on ET200_SP_HA devices.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class ValveTerminalsNeedOwnLoadGroupsRule : ValveTerminalsNeedOwnLoadGroupsBaseRule
    {
        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        }
    }
}
