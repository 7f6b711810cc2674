/*
 * Reuses BaseUnpluggedModulesInDeviceRule for S7_400 devices. It sets RuleType to "Warning" and
 * adds the S7_400 device-type filter after the base When condition holds.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule
{
    public UnpluggedModulesInDeviceRule()
    {
        RuleType = "Warning";
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => d.DeviceTypeId == "S7_400");
    }
}
