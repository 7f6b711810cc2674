/*
 * Applies the inherited sizer-not-changeable check only to S1500 controllers; the device filter
 * runs only when the inherited condition holds.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    public class SizerCpuNotChangeableRule : BaseSizerNotChangeableRule
    {
        public override bool When()
        {

            return base.When() && IterateDevices(d => d.DeviceTypeId == DeviceTypes.Controller.S1500);
        }
    }
}
