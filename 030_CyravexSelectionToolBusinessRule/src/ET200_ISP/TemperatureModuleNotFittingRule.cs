/*
 * Reuses the shared temperature-module fitting check, limited to devices whose DeviceTypeId is
 * ET200_ISP once the base conditions pass.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class TemperatureModuleNotFittingRule : BaseTemperatureModuleNotFittingRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
