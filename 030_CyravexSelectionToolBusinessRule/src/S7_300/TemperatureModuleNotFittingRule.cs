/*
 * Applies the checks of BaseTemperatureModuleNotFittingRule only when the base conditions hold and
 * the device filter passed to IterateDevices selects S7_300 devices.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Attributes;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    /// <summary>
    /// Business: TemperatureModuleNotFittingRule
    /// </summary>
    [Description("get warning if temperature selection limits device")]
    public class TemperatureModuleNotFittingRule : BaseTemperatureModuleNotFittingRule
    {
        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
                return false;

            // check if correct device was selected
            if (!IterateDevices(d => "S7_300" == d.DeviceTypeId))
            {
                return false;
            }

            return true;
        }
    }
}
