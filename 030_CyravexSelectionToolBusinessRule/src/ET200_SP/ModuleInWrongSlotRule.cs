/*
 * Reports an ET200_SP device whose plugged modules are not in allowed slot positions, using
 * SlotPlacementHelper to judge each module. The modules are checked one at a time. The first
 * module found in a wrong position ends the scan with a single violation naming that slot, and the
 * device and its graph are then retracted. When lets the rule run only once
 * WrongCpuImForRedundancyRule is done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    [SlotDependency]
    public class ModuleInWrongSlotRule : BaseDeviceRuleEt200Sp
    {
        public ModuleInWrongSlotRule()
        {
            RuleType = "Error";
        }

        private void AddConstraintViolation(ISolutionGraph deviceGraph, Device device, Slot wrongSlot)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { wrongSlot.Name }
            });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        /// <summary>
        /// Throws RuleException rather than returning, so a null module or graph stops the rule
        /// instead of being skipped.
        /// </summary>
        private void CheckParametersForNull(Module module, ISolutionGraph deviceGraph)
        {
            if (null == module)
            {
                throw new RuleException(this, "module is null.");
            }

            if (null == deviceGraph)
            {
                throw new RuleException(this, "solution graph is null.");
            }
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            var slotPlacementHelper = new SlotPlacementHelper(ProductService);

            var plugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
            foreach (var module in plugged)
            {
                CheckParametersForNull(module, deviceGraph);

                // The helper returns true for a correct position. Otherwise it sets wrongSlot,
                // whose Name becomes the violation's involved object.
                if (slotPlacementHelper.HasModuleRightSlotPosition(module, out var wrongSlot, deviceGraph))
                    continue;

                AddConstraintViolation(deviceGraph, device, wrongSlot);
                // Returning here keeps it to at most one violation per device, even if later
                // modules are also misplaced.
                return;
            }
        }

        /// <summary>
        /// wird beim ausführen der compilierten Regel aufgerufen
        /// </summary>
        public override bool When()
        {
            if (!base.When())
                return false;

            if (!this.IsDone<WrongCpuImForRedundancyRule>())
                return false;

            var iterateDevices = IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            return iterateDevices;
        }
    }
}
