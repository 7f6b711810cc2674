/*
 * Info rule for Sidoor devices that looks in the first rack of the selected device for the slot
 * named PowerSupplies. It records an entry naming the device when that slot holds a module. No
 * rack or no such slot means no entry, and Then marks the rule as done after the base step.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules
{
    public class MandatoryCircuitBreakerRule : BaseDeviceRule
    {
        /// <summary>
        /// Compared with Slot.Name by exact, case-sensitive equality, so a slot whose name differs
        /// in any character is not found.
        /// </summary>
        private const string PowerSupplies = "PowerSupplies";

        public MandatoryCircuitBreakerRule()
        {
            RuleType = Cyravex.Rule.RuleTypes.Info;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var rack = deviceGraph.GetRacks(device).FirstOrDefault();

            if(null == rack)
                return;

            var powerSuppliesSlot = rack
                .GetSlots(deviceGraph)
                .FirstOrDefault(slot => slot.Name == PowerSupplies);

            if(powerSuppliesSlot == null)
                return;

            if(powerSuppliesSlot.HasModule(deviceGraph))
            {
                ConstraintViolations.Add(
                    new()
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = [device.Name]
                    });
            }
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<MandatoryCircuitBreakerRule>();
        }

        public override bool When() =>
           base.When() && IterateDevices(d => "Sidoor" == d.DeviceTypeId);
    }
}
