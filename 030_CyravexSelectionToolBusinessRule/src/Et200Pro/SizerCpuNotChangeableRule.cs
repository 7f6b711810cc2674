/*
 * Applies the base rule's not-changeable check to ET200_PRO devices only, by adding that device
 * type filter to When.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    public class SizerCpuNotChangeableRule : BaseSizerNotChangeableRule
    {
        public override bool When()
        {
            if(!base.When()) return false;

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
