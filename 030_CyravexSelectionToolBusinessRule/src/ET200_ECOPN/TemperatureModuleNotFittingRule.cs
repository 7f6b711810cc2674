/*
 * Restricts the inherited temperature-module fitting check to ET200_ECOPN devices once the base
 * When conditions hold.
 */
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.ET200_ECOPN
{
    public class TemperatureModuleNotFittingRule : BaseTemperatureModuleNotFittingRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ECOPN" == d.DeviceTypeId);
        }
    }
}
