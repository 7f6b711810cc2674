/*
 * Error rule that flags ET200_ECOPN devices whose number of unplugged racks is not exactly one,
 * checked only after all ECOPN auto rules are done.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ECOPN
{
    public class OnlyOneRackRule : BaseDeviceRuleEt200EcoPn
    {
        public OnlyOneRackRule()
            : base()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            // A graph without a device is skipped silently.
            if (null == device)
            {
                return;
            }

            // Only a count of exactly one passes. For example, zero racks or two racks both give a
            // count other than 1 and produce a violation naming the device and its type.
            var practicalRackCount = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList().Count;

            if (practicalRackCount == 1)
            {
                return;
            }

            ConstraintViolations.Add(new()
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    device.Name,
                    device.DeviceTypeId
                }
            });
            // After the violation is recorded, the device is retracted from the fact locator.
            FactLocator.Retract(device);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ECOPN" == d.DeviceTypeId);
        }
    }
}
