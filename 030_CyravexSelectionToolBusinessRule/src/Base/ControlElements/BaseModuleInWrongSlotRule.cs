namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Rule;

    /// <summary>
    /// This is the base class for rules that node that an module is plugged into a wrong slot.
    /// </summary>
    public abstract class BaseModuleInWrongSlotRule : PureBaseDeviceRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseModuleInWrongSlotRule"/> class.
        /// </summary>
        protected BaseModuleInWrongSlotRule()
        {
            // Any module in a disallowed slot is an error.
            this.RuleType = "Error";
        }

        /// <summary>
        /// Called when a new device is selected.
        /// </summary>
        /// <param name="deviceGraph">The device graph.</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (deviceGraph == null) return;

            var device = this.GetDevice(deviceGraph);

            if (null == device) return;

            foreach (var module in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
            {
                var slot = module.GetSlotIncoming(deviceGraph);

                // A slot is passed to AllowToSelectSlot for every module, including when
                // GetSlotIncoming returned null.
                if (this.ProductService.AllowToSelectSlot(slot, module.Mlfb, false, device.DeviceTypeId, deviceGraph))
                    continue;

                // The slot name is reported so the user can locate the module.
                this.ConstraintViolations.Add(
                    new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { slot.Name } });
                    
                // Only the first wrong slot is reported, and retracting both facts stops other
                // rules from processing this device.
                this.FactLocator.Retract(device);
                this.FactLocator.Retract(deviceGraph);
                return;
            }
        }
    }
}
