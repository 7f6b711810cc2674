/*
 * Limits the inherited temperature-module check to ET200_S devices: When first requires the base
 * condition, then filters devices by DeviceTypeId.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class TemperatureModuleNotFittingRule : BaseTemperatureModuleNotFittingRule
    {
        public override bool When()
        {
            if (!base.When()) return false;
            return this.IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
