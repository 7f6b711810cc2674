/*
 * Reuses the shared foreign-product check, reporting it as Info and only for S7_1200 devices.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public class ForeignProductPluggedInDeviceRule : Base.BaseForeignProductPluggedInDeviceRule
{
    public ForeignProductPluggedInDeviceRule()
    {
        RuleType = "Info";
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "S7_1200");
    }
}
