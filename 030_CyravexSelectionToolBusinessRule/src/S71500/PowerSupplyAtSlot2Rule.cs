/*
 * Warns when an S7_1500 device without an active backplane bus has a power supply in slot "2" of
 * its first rack and no power module in slot "100". OnDeviceSelected filters in stages: the device
 * property, the rack, the power-supply modules, the one in slot 2, then the power module in slot
 * 100. It returns quietly whenever a stage rules the case out.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;

    public class PowerSupplyAtSlot2Rule : BaseDeviceRuleS71500
    {
        #region Private Fields

        /// <summary>
        /// Slot names are compared as strings against each module's incoming slot Name, so these
        /// constants must match those Name values exactly.
        /// </summary>
        private const string Slot2 = "2";

        private const string Slot100 = "100";
        #endregion Private Fields

        #region Public Constructors

        public PowerSupplyAtSlot2Rule()
        {
            this.RuleType = "Warning";
        }
        #endregion Public Constructors

        #region Protected Methods

        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            
            //early exit, when rule is not applicable
            if (device == null || device.GetProperty("ActiveBackplaneBus").IsTruthy())
                return;

            var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
            if (rack == null)
                return;

            var powerSupply = rack.GetPluggedModules(deviceGraph).Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "PowerSupply")).ToList();
            if (!powerSupply.Any())
                return;

            // Only the first power supply whose incoming slot is named "2" is kept, and it becomes
            // the involved object of the warning.
            var powerSupplyPluggedInSlot2 = powerSupply.FirstOrDefault(po => po.GetSlotIncoming(deviceGraph).Name == Slot2);
            
            if (powerSupplyPluggedInSlot2 == null)
                return;

            //skip, if a power module is in the rack
            var powerModulePlugged = rack.GetPluggedModules(deviceGraph).Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Powermodule")).FirstOrDefault(po => po.GetSlotIncoming(deviceGraph).Name == Slot100);
            // Only a power module whose incoming slot is named "100" cancels the warning; a power
            // module in any other slot of the rack does not.
            if (powerModulePlugged != null)
                return;

            this.ConstraintViolations.Add(new Rule.RuleConstraintViolation()
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { powerSupplyPluggedInSlot2 }   //only the first will be shown
            });
        }
        public override bool When()
        {
            var when = base.When();
            if (!when) return false;

            return this.IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }

        #endregion Protected Methods
    }
}
