/*
 * Restricts the shared valve-terminal load-group rule to ET 200SP by adding the ET200_SP device
 * filter after the base conditions.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP;

public class ValveTerminalsNeedOwnLoadGroupsRule : ValveTerminalsNeedOwnLoadGroupsBaseRule
{
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(device => device.DeviceTypeId == "ET200_SP");
    }
}
