/*
 * Applies the inherited 500 V load group first-module infeed check only when the base condition
 * holds and IterateDevices matches an ET200_SP_HA device.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class FirstModule500VLoadGroupNoInfeedRule : BaseFirstModule500VLoadGroupNoInfeedRule
    {
        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        }
    }
}
