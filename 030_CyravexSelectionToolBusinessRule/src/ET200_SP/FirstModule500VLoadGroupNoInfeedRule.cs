/*
 * Limits the inherited 500 V load-group infeed check to ET200_SP devices, applying the device-type
 * test only after base.When() passes.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP;

public class FirstModule500VLoadGroupNoInfeedRule : BaseFirstModule500VLoadGroupNoInfeedRule
{
    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP");
    }
}
