/*
 * Limits the shared wrong CPU/IM redundancy check to ET200_SP devices and marks the rule as done
 * inside When whenever both conditions hold.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP;

public class WrongCpuImForRedundancyRule : BaseWrongCpuImForRedundancyRule
{
    public override bool When()
    {
        if (!base.When() || !IterateDevices(d => "ET200_SP" == d.DeviceTypeId))
        {
            return false;
        }

        MarkAsDone<WrongCpuImForRedundancyRule>();

        return true;
    }
}
