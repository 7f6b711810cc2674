/*
 * Limits the inherited check for unfitting temperature modules to S1500 controllers; the device
 * filter runs only after the inherited condition passes.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    public class TemperatureModuleNotFittingRule : BaseTemperatureModuleNotFittingRule
    {
        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => d.DeviceTypeId == DeviceTypes.Controller.S1500);
        }
    }
}
