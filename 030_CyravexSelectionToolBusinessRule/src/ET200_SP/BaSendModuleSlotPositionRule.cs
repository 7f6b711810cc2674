/*
 * Flags an ET200_SP device whose first BA-Send module sits in a slot position this rule does not
 * accept. When() passes only after AllAutoRulesCompletedRule is done. It then marks this rule done
 * and iterates the ET200_SP devices. For each selected device, OnDeviceSelected calls
 * GetBaSendPositionViolation, which finds the module and its slot and tests the position with
 * IsPlacedInLegalSlot. A violation is recorded at most once per device, and the device and its
 * graph are then retracted from the fact locator.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class BaSendModuleSlotPositionRule : BaseDeviceRuleEt200Sp
    {
        public BaSendModuleSlotPositionRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Position 2 is accepted outright, and positions 3 and 4 only when the modules before the
        /// BA-Send slot are absent or belong to a group in SupportedPreModules. Any other position
        /// fails. Example: at position 3 with a CommunicationModule plugged in the predecessor slot
        /// the result is true, but with any other article group it is false.
        /// </summary>
        private bool IsPlacedInLegalSlot(Slot baSendSlot, ISolutionGraph deviceGraph)
        {
            var slot = baSendSlot.SlotPositionInRack;

            if (slot == 4)
            {
                // At position 4 both earlier slots are checked, and an empty slot counts as
                // allowed for that step.
                var precedingSlot = baSendSlot.GetPredecessorSlot(deviceGraph);
                var precedingModule = precedingSlot.PluggedModule(deviceGraph);
                var prePrecedingSlot = precedingSlot.GetPredecessorSlot(deviceGraph);
                var prePrecedingModule = prePrecedingSlot.PluggedModule(deviceGraph);

                // A module passes when any of its article group names matches one of the two
                // supported pre-module groups.
                return (null == precedingModule || ProductService.GetArticleGroupNames(precedingModule.Mlfb).Intersect(SupportedPreModules).Any()) &&
                       (null == prePrecedingModule || ProductService.GetArticleGroupNames(prePrecedingModule.Mlfb).Intersect(SupportedPreModules).Any());
            }
            
            if (slot == 3)
            {
                var precedingModule = baSendSlot.GetPredecessorSlot(deviceGraph).PluggedModule(deviceGraph);
                return null == precedingModule || ProductService.GetArticleGroupNames(precedingModule.Mlfb).Intersect(SupportedPreModules).Any();
            }

            return slot == 2;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var violation = GetBaSendPositionViolation(deviceGraph);

            if (null == violation)
                return;

            ConstraintViolations.Add(violation);
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public RuleConstraintViolation GetBaSendPositionViolation(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Only the first BA-Send module found is checked, even if the device carries several.
            var baSendModule = device
                .GetPluggedModulesInRacksByArticleGroup("BA-Send", deviceGraph, ProductService)
                .FirstOrDefault();

            if (null == baSendModule)
                return null;

            // Without an incoming slot the position cannot be judged, so no violation is reported.
            var baSendSlot = baSendModule.GetSlotIncoming(deviceGraph);

            if (null == baSendSlot)
                return null;
            
            if (IsPlacedInLegalSlot(baSendSlot, deviceGraph))
                return null;

            // Meldung nur einmal pro Gerät
            return new RuleConstraintViolation {Object = device, Rule = this};
        }

        public override bool When()
        {
            if (base.When() is false) return false;

            if (IsDone<Auto.AllAutoRulesCompletedRule>() is false) return false;

            // The rule marks itself done as soon as both earlier checks pass, before any device is
            // iterated.
            MarkAsDone<BaSendModuleSlotPositionRule>();

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        private static IEnumerable<string> SupportedPreModules
        {
            get
            {
                yield return "Et200SpCp";
                yield return "CommunicationModule";
            }
        }
    }
}
