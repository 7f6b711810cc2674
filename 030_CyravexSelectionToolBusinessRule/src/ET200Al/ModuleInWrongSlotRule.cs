/*
 * Checks that every module plugged in an ET200 AL device's racks sits in an allowed slot:
 * interface modules only in the slot named "0", all other modules anywhere but there.
 * OnDeviceSelected tests the modules one by one through HasModuleRightSlotPosition and stops at
 * the first misplaced one. It then adds a violation carrying that slot's name and retracts the
 * device and its graph. If no module is misplaced, the rule records its passed fact. When waits
 * for RenameSlotsAutoRule's passed fact before selecting devices.
 */
using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200Al.Auto;
using System.Linq;

// ReSharper disable once CheckNamespace

namespace Cyravex.SelectionTool.Business.Rules.ET200Al
{
    /// <summary>
    /// Rule to check if a module is in the right slot, the respective module group rules still have to be checked.
    /// </summary>
    public class ModuleInWrongSlotRule : BaseDeviceRule
    {
        #region Private Constants

        private const string InterfaceModuleSlotName = "0";

        #endregion

        #region Constructor
        public ModuleInWrongSlotRule()
        {
            RuleType = "Error";
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A null module or graph throws RuleException instead of returning. The incoming slot is
        /// written to wrongSlot whether or not the check fails, so it is only meaningful on false.
        /// Example: an interface module in slot "2" gives false, and so does any other module in
        /// slot "0".
        /// </summary>
        private bool HasModuleRightSlotPosition(Model.Module module, out Model.Slot wrongSlot, Model.ISolutionGraph deviceGraph)
        {
            if (null == module) throw new RuleException(this, "module is null.");
            if (null == deviceGraph) throw new RuleException(this, "solution graph is null.");

            var moduleGroupNames = ProductService.GetArticleGroupNames(module.Mlfb);

            wrongSlot = module.GetSlotIncoming(deviceGraph);

            return moduleGroupNames.Contains("Interfacemodule")
                ? wrongSlot.Name == InterfaceModuleSlotName
                : wrongSlot.Name != InterfaceModuleSlotName;
        }

        #endregion

        #region Protected Methods

        protected override void OnDeviceSelected(Model.ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
                return;

            var modules = device.GetArticlesPluggedInRacks<Model.Module>(deviceGraph);

            // Modules are checked in the order GetArticlesPluggedInRacks returns them, so only the
            // first misplaced one is reported.
            foreach (var module in modules)
                if (!HasModuleRightSlotPosition(module, out var wrongSlot, deviceGraph))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = [wrongSlot.Name]
                    });

                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);

                    return; // only return one rule constraint
                }

            // Reached only when every module of this device is in an allowed slot.
            FactLocator.Insert(new RulePassedFact<ModuleInWrongSlotRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            if (FactLocator.Resolve<IRulePassedFact<RenameSlotsAutoRule>>(this).FirstOrDefault() == null)
                // rule associated with rule under review has not successfully run: skip and delay fact
                // and resolve up-coming problems bottom-up
                return false;

            return IterateDevices(d => "ET200_AL" == d.DeviceTypeId);
        }

        #endregion
    }
}
