/*
 * Restricts the inherited Asi slave limit check to devices of type S7_1200, after the base
 * condition holds.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public class AsiSlavesExceededRule : BaseAsiSlavesExceededRule
{
    public override bool When()
    {
        if (!base.When())
            return false;

        return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
    }
}
