/*
 * Applies the base configuration-incomplete handling to OpenDevelopmentKit, WinCCV80 and WinCCV81
 * devices. The base class does the work; this class only chooses the device types. It then marks
 * itself done, which is one of the two conditions checked by the software completion gate.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Business.Rules.Software.Auto
{
    /// <summary>
    /// Rule that sets the configuration incomplete state for devices of specific software types
    /// </summary>
    public class SetConfigurationIncompleteAutoRule : BaseSetConfigurationIncompleteAutoRule
    {
        public override void Then()
        {
            base.Then();

            // Marked done only after base.Then has returned.
            MarkAsDone<SetConfigurationIncompleteAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d =>
                d.DeviceTypeId == "OpenDevelopmentKit"
                || d.DeviceTypeId == "WinCCV80"
                || d.DeviceTypeId == "WinCCV81");
        }
    }
}
