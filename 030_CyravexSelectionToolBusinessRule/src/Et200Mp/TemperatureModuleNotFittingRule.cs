/*
 * Runs the inherited temperature-module fit check, restricted to devices whose DeviceTypeId is
 * "ET200_MP". Nothing is added beyond that filter.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class TemperatureModuleNotFittingRule : BaseTemperatureModuleNotFittingRule
    {
        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }
    }
}
