/*
 * Restricts the inherited sizer-not-changeable check to ET200_SP devices by adding a DeviceTypeId
 * filter once base When passes.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.SelectionTool.Business.Rules.Base;

    public class SizerCpuNotChangeableRule : BaseSizerNotChangeableRule
    {
        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
