/*
 * For every "ElectronicMotorStarter" module plugged in an ET200_PRO device, finds the
 * disconnection group that holds it and sorts that group by slot position. The first
 * "DisconnectionModule" in that order must sit at a slot position no higher than the starter's. A
 * group without any disconnection module adds a violation, retracts the device and graph, and ends
 * the check. A starter placed before the disconnection module adds a violation but lets the loop
 * go on. Starters outside every group are skipped.
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    using System.Collections.Generic;
    using System.Linq;

    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Calculation;
    using Cyravex.SelectionTool.Business.Calculation.IoSystems;

    /// <preliminary>True</preliminary>
    public class ElectronicMsRightFromFsSlRsRule : BaseDeviceRuleEt200Pro
    {
        #region C'tor/d'tor

        public ElectronicMsRightFromFsSlRsRule()
        {
            this.RuleType = "Error";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the first group whose module list is non-null, non-empty and contains the
        /// module, or null when none does.
        /// </summary>
        private DisconnectingGroupModule GetDisconnectingGroupByModule(
            IEnumerable<DisconnectingGroupModule> disconnectingGroups,
            Module module)
        {
            return disconnectingGroups.Select(
                disconnectingGroup => new { disconnectingGroup, modules = disconnectingGroup.Modules }).Where(
                a => a.modules != null && a.modules.Any() && a.modules.Contains(module)).Select(
                a => a.disconnectingGroup).FirstOrDefault();
        }

        /// <summary>
        ///     ET200 Pro with Electronic motor starter
        ///     -> behind each ems must be install either a FS, a SL or RS
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(
                device,
                new List<string> { "ElectronicMotorStarter" },
                deviceGraph,
                this.ProductService,
                true).ToList();

            if (!modules.Any())
            {
                // no electronic motor starter
                return;
            }

            // Materialized once so every starter searches the same list.
            var disconnectingGroups = CalculationServiceEt200Pro.GetDisconnectionGroups(
                device,
                deviceGraph,
                this.ProductService).ToList();

            foreach (var module in modules)
            {
                var disconnectingGroup = this.GetDisconnectingGroupByModule(disconnectingGroups, module);

                if (disconnectingGroup == null)
                {
                    continue;
                }
                // The group was chosen because it contains the starter, so this list is never
                // empty when reached.
                var sortedModules = this.SortDisconnectingGroupBySlot(deviceGraph, disconnectingGroup).ToList();

                if (sortedModules.Any()) // behind ems has to be a disconnection module
                {
                    // Lowest-slot disconnection module in the group, since the list is sorted by
                    // slot position.
                    var firstModule = sortedModules.FirstOrDefault(module => this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "DisconnectionModule"));
                    if (firstModule == null)
                    {
                        this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this }); // no disconnection module in group
                        this.FactLocator.Retract(device);
                        this.FactLocator.Retract(deviceGraph);
                        // Stops at once, so later starters are not checked after this violation.
                        return;
                    }
                    else
                    {
                        var firstSlot = firstModule.GetSlotIncoming(deviceGraph);
                        if (null == firstSlot)
                        {
                            throw new RuleException(this, "a plugged module has no slot.");
                        }

                        var emsSlot = module.GetSlotIncoming(deviceGraph);
                        if (null == emsSlot)
                        {
                            throw new RuleException(this, "a plugged module has no slot.");
                        }

                        // Example: starter at slot position 3 and disconnection module at 5 fails;
                        // starter at 6 with the module at 5 passes. Equal positions pass.
                        if (emsSlot.SlotPositionInRack < firstSlot.SlotPositionInRack)
                        {
                            this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this }); // disconnection module is behind ems
                            this.FactLocator.Retract(device);
                            // No return here, so more starters can each add another violation.
                            this.FactLocator.Retract(deviceGraph);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The dictionary is filled eagerly, so a slotless module throws here, and two modules in
        /// equal slots make Add throw. Only the ordering is deferred.
        /// </summary>
        private IEnumerable<Module> SortDisconnectingGroupBySlot(
            ISolutionGraph solutionGraph,
            DisconnectingGroupModule disconnectingGroup)
        {
            var slotModuleDictionary = new Dictionary<Slot, Module>();
            foreach (var module in disconnectingGroup.Modules)
            {
                var slot = module.GetSlotIncoming(solutionGraph);
                if (null == slot)
                {
                    throw new RuleException(this, "a plugged module has no slot.");
                }

                slotModuleDictionary.Add(slot, module);
            }

            return slotModuleDictionary.OrderBy(item => item.Key.SlotPositionInRack).Select(item => item.Value);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => ("ET200_PRO" == d.DeviceTypeId));
        }

        #endregion
    }
}
