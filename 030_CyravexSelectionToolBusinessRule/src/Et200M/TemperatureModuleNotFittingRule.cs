/*
 * Applies the shared temperature module fit check to ET200M devices only: the base conditions must
 * hold first, then devices are matched on the ET200_M type id.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
    public class TemperatureModuleNotFittingRule : BaseTemperatureModuleNotFittingRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }
    }
}
