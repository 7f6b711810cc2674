/*
 * Turns a NotEnoughFreeSlotsFact, which this rule only reads and retracts, into an Error on the
 * S7_1500 device it names. The rule receives the Device itself rather than a graph and takes the
 * first fact whose Device is that device. It reports the fact's slot name, then retracts the
 * device, its graph and the fact.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using System.Linq;
    using Base;
    using Base.Facts;

    public class NotEnoughEmptySlotsForPowerModule : BaseDeviceRule
    {
        #region Public Constructors

        public NotEnoughEmptySlotsForPowerModule()
        {
            this.RuleType = "Error";
        }
        #endregion Public Constructors

        #region Protected Methods

        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.Device device)
        {
            var fact = this.FactLocator.Resolve<NotEnoughFreeSlotsFact>(this)
                .FirstOrDefault(f => f.Device == device);
            if (fact == null)
                return;

            this.ConstraintViolations.Add(new Rule.RuleConstraintViolation
            {
                Object = device,
                InvolvedObjects = new object[] { fact.Slot.Name },
                Rule = this
            });

            // Retracting the fact along with the device means the same fact is no longer resolved
            // for this device on a later pass.
            this.FactLocator.Retract(device);
            this.RetractDeviceGraph(device);
            this.FactLocator.Retract(fact);
        }

        public override bool When()
        {
            var when = base.When();
            if (!when) return false;

            return this.IterateDevices(d => d.DeviceTypeId == "S7_1500");
        }

        #endregion Protected Methods
    }
}
