/*
 * Applies the inherited check against consecutive Ex power modules only when the base condition
 * holds and IterateDevices matches an ET200_SP_HA device.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class ExPowerModuleNotAfterExPowerModuleRule : BaseExPowerModuleNotAfterExPowerModuleRule
    {
        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        }
    }
}
