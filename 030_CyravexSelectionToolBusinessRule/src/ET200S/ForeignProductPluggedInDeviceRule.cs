/*
 * Limits the foreign-product check inherited from BaseForeignProductPluggedInDeviceRule to ET200_S
 * devices and reports it at Info level. The detection itself is inherited from the base class.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ForeignProductPluggedInDeviceRule : BaseForeignProductPluggedInDeviceRule
{
    public ForeignProductPluggedInDeviceRule()
    {
        RuleType = RuleTypes.Info;
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
