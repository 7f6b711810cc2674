/*
 * Warns about each drive or motor whose IsDtCompleted property is not true, and names the device
 * in the violation. The property may hold a string, which is parsed, or a bool, which is used as
 * it is. A missing value, any other type or an unparsable string leaves the flag false and so
 * produces a warning.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Graph;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.DriveTechnology
{
    public class DeviceConfiguredCorrectlyRule
        : PureBaseDeviceRule
    {
        public DeviceConfiguredCorrectlyRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            var isDtCompleted = false;

            var isDtCompletedValue = device.GetProperty("IsDtCompleted");

            if (isDtCompletedValue is string isDtCompletedString)
            {
                // On failure TryParse sets the out value to false, so a string like "yes" counts
                // as not completed. Parsing ignores case, so "TRUE" passes.
                Boolean.TryParse(isDtCompletedString, out isDtCompleted);
            }
            else if (isDtCompletedValue is bool isDtCompletedBool)
            {
                isDtCompleted = isDtCompletedBool;
            }

            if (!isDtCompleted)
            {
                // device.Name is passed as an involved object alongside the device itself.
                ConstraintViolations
                    .Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { device.Name }
                    });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "Drives" == d.DeviceTypeId ||
                                       "Motors" == d.DeviceTypeId);
        }
    }
}
