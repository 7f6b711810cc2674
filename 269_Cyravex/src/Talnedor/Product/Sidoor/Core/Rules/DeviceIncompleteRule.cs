/*
 * Warning rule for Sidoor devices that inspects only the first rack of the selected device. It
 * records a violation naming the device as soon as one slot holds no module. A device without a
 * rack passes without an entry, and Then marks the rule as done after the base step.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules
{
    public class DeviceIncompleteRule : BaseDeviceRule
    {
        public DeviceIncompleteRule()
        {
            RuleType = Cyravex.Rule.RuleTypes.Warning;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var rack = deviceGraph.GetRacks(device).FirstOrDefault();

            if(null == rack)
                return;

            foreach(var slot in rack.GetSlots(deviceGraph))
            {
                if(!slot.HasModule(deviceGraph))
                {
                    ConstraintViolations.Add(
                    new()
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = [device.Name]
                    });

                    // Stopping at the first empty slot keeps it to one violation per device,
                    // whether one slot or every slot is empty.
                    break;
                }
            }
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<DeviceIncompleteRule>();
        }

        public override bool When() =>
            base.When() && IterateDevices(d => "Sidoor" == d.DeviceTypeId);
    }
}
