/*
 * Checks each disconnecting group of an ET200_PRO device. Within a group, every module except the
 * last one by slot position must be an F-rail module. OnDeviceSelected gets the groups from
 * CalculationServiceEt200Pro.GetDisconnectionGroups and orders each group with
 * SortDisconnectingGroupBySlot. IsModuleWithFRail decides membership by testing the module's Mlfb
 * against eight article groups. Each failing group adds a device-level error violation through
 * AddConstraintViolation, which also retracts the device and its graph.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    /// <summary>
    /// This Rule checks for every disconnecting group that all modules except the last one by slot position are modules with an F-rail.
    /// Modules with an F-rail are: 
    /// - Fswitch
    /// - RepairSwitchSaftyLocal
    /// - DisconnectionModule
    /// - MotorStarter 
    /// - ElectronicMotorStarter 
    /// - RepairSwitch
    /// - FrequencyConverter
    /// - DigitalOutput
    /// </summary>
    public class ModulesNoFrailBetweenFswitchRule : BaseDeviceRuleEt200Pro
    {
        /// <inheritdoc />
        public ModulesNoFrailBetweenFswitchRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Records a violation on the device with no involved objects and retracts the device and
        /// graph; it is called once for each failing group, so the retract calls can repeat for one
        /// device.
        /// </summary>
        private void AddConstraintViolation(ISolutionGraph deviceGraph, Device device)
        {
            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        /// <summary>
        /// True as soon as the Mlfb belongs to any one of the eight groups, because ||
        /// short-circuits; a module in none of them is not an F-rail module.
        /// </summary>
        private bool IsModuleWithFRail(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Fswitch")
                   || ProductService.IsMemberOfArticleGroup(module.Mlfb, "RepairSwitchSaftyLocal")
                   || ProductService.IsMemberOfArticleGroup(module.Mlfb, "DisconnectionModule")
                   || ProductService.IsMemberOfArticleGroup(module.Mlfb, "MotorStarter")
                   || ProductService.IsMemberOfArticleGroup(module.Mlfb, "ElectronicMotorStarter")
                   || ProductService.IsMemberOfArticleGroup(module.Mlfb, "RepairSwitch")
                   || ProductService.IsMemberOfArticleGroup(module.Mlfb, "FrequencyConverter")
                   || ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutput");
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            var disconnectionGroups = CalculationServiceEt200Pro.GetDisconnectionGroups(device, deviceGraph, ProductService);

            foreach (var disconnectingGroup in disconnectionGroups)
            {
                // Materialised so Count and Take below work on the slot-ordered list.
                var modulesInDisconnectionGroup = SortDisconnectingGroupBySlot(deviceGraph, disconnectingGroup).ToList();
                // An empty group has no modules to check and is skipped.
                if (!modulesInDisconnectionGroup.Any())
                    continue;

                // Take(Count - 1) leaves out the last module, and All on an empty sequence is
                // true, so a one-module group always passes. Example: modules at slots 1, 2 and 3,
                // where only the slot 2 module is in no F-rail group: Take(2) includes it, so a
                // violation is raised. If only the slot 3 module were non-F-rail, the group would
                // pass.
                if (!modulesInDisconnectionGroup.Take(modulesInDisconnectionGroup.Count - 1).All(IsModuleWithFRail))
                {
                    AddConstraintViolation(deviceGraph, device);
                }
            }
        }

        /// <summary>
        /// Maps each module's incoming slot to the module and returns the modules in ascending
        /// SlotPositionInRack order. A module without a slot throws RuleException, and two modules
        /// whose slots are equal keys make Dictionary.Add throw ArgumentException.
        /// </summary>
        private IEnumerable<Module> SortDisconnectingGroupBySlot(ISolutionGraph solutionGraph,
                                                                 DisconnectingGroupModule disconnectingGroup)
        {
            var sortedDictionary = new Dictionary<Slot, Module>();
            foreach (var module in disconnectingGroup.Modules)
            {
                var slot = module.GetSlotIncoming(solutionGraph);
                if (null == slot)
                {
                    throw new RuleException(this, "a plugged module has no slot.");
                }

                sortedDictionary.Add(slot, module);
            }

            // OrderBy is evaluated lazily, and the caller's ToList forces it.
            return sortedDictionary.OrderBy(item => item.Key.SlotPositionInRack).Select(item => item.Value);
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
