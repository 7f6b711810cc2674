/*
 * Reuses the base ASi slave limit rule and narrows it to S7_300; the base When must hold before
 * devices are filtered by DeviceTypeId.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class AsiSlavesExceededRule : BaseAsiSlavesExceededRule
    {
        public override bool When()
        {
            if (base.When())
            {
                return IterateDevices(d => "S7_300" == d.DeviceTypeId);
            }
            return false;
        }
    }
}
