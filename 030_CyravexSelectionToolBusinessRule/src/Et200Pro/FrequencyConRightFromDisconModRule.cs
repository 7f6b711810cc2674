/*
 * Flags an ET200_PRO device as an error when a failsafe frequency converter sits in a higher rack
 * slot than the first disconnection module of its own disconnecting group. OnDeviceSelected
 * gathers the failsafe converters and finds each one's group through
 * GetDisconnectingGroupByModule. It then orders that group by slot position with
 * SortDisconnectingGroupBySlot and compares the two positions. A hit records a violation against
 * the device and retracts both the device and its graph from the fact locator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    public class FrequencyConRightFromDisconModRule : BaseDeviceRuleEt200Pro
    {
        /// <summary>
        /// Returns the first group whose Modules list is non-null, non-empty and contains the
        /// module, or null when no group holds it; the caller treats null as nothing to check.
        /// </summary>
        private static DisconnectingGroupModule GetDisconnectingGroupByModule(
            IEnumerable<DisconnectingGroupModule> disconnectingGroups, Module module)
        {
            return disconnectingGroups.Select(disconnectingGroup => new
            {
                disconnectingGroup,
                disconnectingGroup.Modules
            })
                .Where(a => a.Modules != null && a.Modules.Any() && a.Modules.Contains(module))
                .Select(a => a.disconnectingGroup).FirstOrDefault();
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device) {
                return;
            }
            var frequencyConverterModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(
                device,
                new List<string>() { "FrequencyConverter" },
                deviceGraph,
                ProductService,
                true);
            // Keeps only converters whose IsFailsafe article property reads as true, so
            // non-failsafe converters are never compared.
            frequencyConverterModules = frequencyConverterModules
                .Where(module => ProductService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool()).ToList();
            if (!frequencyConverterModules.Any()) {
                return;
            }
            // Materialized once so every converter in the loop searches the same group list.
            var disconnectingGroups = CalculationServiceEt200Pro
                .GetDisconnectionGroups(device, deviceGraph, ProductService).ToList();
            foreach (var frequencyConverter in frequencyConverterModules) {
                var disconnectingGroup = GetDisconnectingGroupByModule(disconnectingGroups, frequencyConverter);
                if (null == disconnectingGroup) {
                    continue;
                }

                var sortedModules = SortDisconnectingGroupBySlot(deviceGraph, disconnectingGroup).ToList();
                if (!sortedModules.Any()) {
                    continue;
                }

                // Because the list is sorted by slot position, this is the disconnection module
                // nearest the start of the rack within the group.
                var firstFailsafeDisconnectionModule = sortedModules.FirstOrDefault(module =>
                    ProductService.IsMemberOfArticleGroup(module.Mlfb, "DisconnectionModule"));
                if (null == firstFailsafeDisconnectionModule) {
                    continue;
                }

                var firstDisconnetionModuleSlot = firstFailsafeDisconnectionModule.GetSlotIncoming(deviceGraph);
                if (null == firstDisconnetionModuleSlot) {
                    throw new RuleException(this, "a plugged module has no slot.");
                }

                var frequencyConverterSlot = frequencyConverter.GetSlotIncoming(deviceGraph);
                if (null == frequencyConverterSlot) {
                    throw new RuleException(this, "a plugged module has no slot.");
                }

                // The comparison is strictly greater: with the disconnection module in slot 3, a
                // converter in slot 5 violates, while one in slot 2 or slot 3 does not. The loop
                // keeps going, so each offending converter adds its own violation.
                if (frequencyConverterSlot.SlotPositionInRack > firstDisconnetionModuleSlot.SlotPositionInRack) {
                    ConstraintViolations.Add(new RuleConstraintViolation()
                    {
                        Object = device,
                        Rule = this
                    });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                }
            }
        }

        private IEnumerable<Module> SortDisconnectingGroupBySlot(ISolutionGraph solutionGraph,
            DisconnectingGroupModule disconnectingGroup)
        {
            // Keyed by Slot so each module's position can be read when ordering. Two modules
            // reporting the same Slot would make Add throw, and a module with no slot raises a
            // RuleException. Modules is not null-checked here because groups reach this method
            // only through GetDisconnectingGroupByModule, which requires a non-null list.
            Dictionary<Slot, Module> moduleSlotDictionary = new Dictionary<Slot, Module>();
            foreach (var module in disconnectingGroup.Modules) {
                var slot = module.GetSlotIncoming(solutionGraph);
                if (null == slot) {
                    throw new RuleException(this, "a plugged module has no slot.");
                }

                moduleSlotDictionary.Add(slot, module);
            }

            // The OrderBy is deferred; the caller materializes it with ToList.
            return moduleSlotDictionary.OrderBy(item => item.Key.SlotPositionInRack).Select(item => item.Value);
        }

        /// <summary>
        /// Runs only once the base condition passes, then defers to IterateDevices with an
        /// ET200_PRO filter on DeviceTypeId.
        /// </summary>
        public override bool When()
        {
            if (!base.When()) {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }

        public FrequencyConRightFromDisconModRule()
        {
            RuleType = "Error";
        }
    }
}
