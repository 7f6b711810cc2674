/*
 * Sets the emergency stop switch limit of the shared extension-unit rule to two. It also restricts
 * the rule to the device types from ExtensionUnitHelper, after the base check passes.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;


namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class TwoEmergencyStopSwitchProExtensionUnitRule : BaseTwoEmergencyStopSwitchProExtensionUnitRule
    {
        protected override int MaxEmergencyStopSwitchesCount
        {
            get { return 2; }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => ExtensionUnitHelper.GetDeviceTypeWithExtensionUnits().Contains(d.DeviceTypeId));
        }
    }
}
