/*
 * Warns about SizerDriveSystemProject devices whose SizerStatus property is present but reads as
 * false. A device without the property is skipped, so only an explicit false status raises the
 * warning. The warning carries the device as both parent and object, and this override receives
 * the Device directly rather than its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.DriveTechnology
{
    public class SizerCompletedRule
        : PureBaseDeviceRule
    {
        public SizerCompletedRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(Device device)
        {
            if (null == device.GetProperty("SizerStatus"))
            {
                return;
            }

            var sizerStatusSet = device.GetBooleanProperty("SizerStatus");

            if (!sizerStatusSet)
            {
                ConstraintViolations.Add(new Cyravex.Rule.RuleConstraintViolation() { Parent = device, Object = device, Rule = this });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "SizerDriveSystemProject" == d.DeviceTypeId);
        }
    }
}
