using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class TemperatureModuleNotFittingRule : BaseEt200TemperatureModuleNotFittingRule
    {
        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);
        }
    }
}
