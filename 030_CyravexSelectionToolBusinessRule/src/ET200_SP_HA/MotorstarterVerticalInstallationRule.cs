/*
 * Limits the shared vertical-installation check for motor starters to devices whose type id is
 * ET200_SP_HA.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class MotorstarterVerticalInstallationRule : BaseMotorstarterVerticalInstallationRule
    {
        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        }
    }
}
