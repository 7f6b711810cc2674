using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base.Facts;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    /// <summary>
    /// REGEL: ET200SP-Gerät-Rule-46: V2020.05.19
    /// Prüft, ob die Slots in der Sub Bus unterhalb der Bus Adapter ausreichen, um einen Ventilblock zu stecken
    /// </summary>
    public abstract class NotEnoughEmptySlotsForValveTerminalRuleBase : BaseDeviceRule
    {
        protected NotEnoughEmptySlotsForValveTerminalRuleBase()
        {
            RuleType = Rule.RuleTypes.Error;
        }

        protected override void OnDeviceSelected(Device device)
        {
            // Runs only after the slot assignment rule has inserted a NotEnoughFreeSlotsFact for
            // this device.
            var fact = FactLocator.Resolve<NotEnoughFreeSlotsFact>(this)
                .FirstOrDefault(f => f.Device == device);
            if (fact == null)
            {
                return;
            }

            ConstraintViolations.Add(new Rule.RuleConstraintViolation
            {
                Object = device,
                InvolvedObjects = new object[] { fact.Slot.Name },
                Rule = this
            });
            // The device, its graph and the fact are all retracted, so the same shortage is
            // reported once and the fact is not matched again.
            FactLocator.Retract(device);
            RetractDeviceGraph(device);
            FactLocator.Retract(fact);
        }
    }

}
