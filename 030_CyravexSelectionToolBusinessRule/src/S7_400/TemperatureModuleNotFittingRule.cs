/*
 * Applies the shared check from BaseTemperatureModuleNotFittingRule to S7_400 devices, adding only
 * the device-type filter after the base When condition holds.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class TemperatureModuleNotFittingRule : BaseTemperatureModuleNotFittingRule
{
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => d.DeviceTypeId == "S7_400");
    }
}
