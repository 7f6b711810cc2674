/*
 * Narrows the inherited temperature-module-not-fitting check to ET200_SP devices once base When
 * passes.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.SelectionTool.Business.Rules.Base;

    public class TemperatureModuleNotFittingRule : BaseEt200TemperatureModuleNotFittingRule
    {
        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
