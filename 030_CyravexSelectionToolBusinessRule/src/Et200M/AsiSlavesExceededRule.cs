/*
 * Reuses the shared ASI slave limit check from its base class and narrows When() to ET200_M
 * devices.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class AsiSlavesExceededRule : BaseAsiSlavesExceededRule
{
    public override bool When()
    {
        if (false == base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
