/*
 * Checks the module order inside every disconnection group of an ET200_PRO device. Each group's
 * modules are sorted by slot position, and two checks run on that order: no non-output module may
 * follow a "DigitalOutput" module, and at most one "PowermoduleOut" module may exist, which must
 * then be the last one. A failing group adds an error violation and retracts the device and graph
 * from the FactLocator. The loop does not stop there, so every failing group adds its own
 * violation.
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
    public class DigitalOutputMisplacedInDisconnectionGroupRule : BaseDeviceRuleEt200Pro
    {
        #region C'tor/d'tor

        public DigitalOutputMisplacedInDisconnectionGroupRule()
        {
            this.RuleType = "Error";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reports the device and removes it and its graph from the FactLocator.
        /// </summary>
        private void AddConstraintViolation(ISolutionGraph deviceGraph, Device device)
        {
            this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            this.FactLocator.Retract(device);
            this.FactLocator.Retract(deviceGraph);
        }

        private bool HasAnyDigitalOutputModules(List<Module> sortedModules)
        {
            return sortedModules.Any(this.IsDigitalOutput);
        }

        /// <summary>
        /// Walks from the highest slot down, counting off output modules; meeting a non-output
        /// while outputs remain below means an output sits before it. Example [DO, AI, DO]: count
        /// 2, slot 2 gives 1, AI at slot 1 sees 1 &gt; 0 and returns false. [AI, DO, DO]: count
        /// reaches 0 before AI, so true.
        /// </summary>
        private bool HasDigitalOutputsOnlyAtTheEnd(List<Module> sortedModules)
        {
            // Without outputs the order cannot be wrong.
            if (!this.HasAnyDigitalOutputModules(sortedModules))
            {
                return true;
            }

            var digitalOutputModules = sortedModules.Count(this.IsDigitalOutput);
            for (var i = sortedModules.Count - 1; i >= 0; i--)
            {
                var module = sortedModules[i];
                if (this.IsDigitalOutput(module))
                {
                    digitalOutputModules--;
                    continue;
                }

                if (digitalOutputModules > 0)
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsDigitalOutput(Module module)
        {
            return this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutput");
        }

        /// <summary>
        ///     ET200 Pro must have all digital output modules at the end of each disconnection group.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            foreach (var disconnectingGroup in CalculationServiceEt200Pro.GetDisconnectionGroups(
                         device,
                         deviceGraph,
                         this.ProductService))
            {
                // Sorting happens before the checks, since both read positions from the list
                // order.
                var sortedModules = this.SortDisconnectingGroupBySlot(deviceGraph, disconnectingGroup).ToList();
                // A group is rejected when either check fails, so digital outputs must be last
                // and the power module check must pass.
                if (!this.HasDigitalOutputsOnlyAtTheEnd(sortedModules)
                    || !this.HasSafetyShutdownModuleOnlyAtTheEnd(sortedModules))
                {
                    this.AddConstraintViolation(deviceGraph, device);
                }
            }
        }

        /// <summary>
        /// Expects the list sorted by slot, because "last" is taken from its order.
        /// </summary>
        private bool HasSafetyShutdownModuleOnlyAtTheEnd(IReadOnlyCollection<Module> sortedModules)
        {
            var safetyModules = sortedModules.Where(m => this.ProductService.IsMemberOfArticleGroup(m.Mlfb, "PowermoduleOut"))
                .ToList();

            if (!safetyModules.Any())
            {
                // no safety modules -> rule should check other stuff
                return true;
            }

            if (safetyModules.Count > 1)
            {
                // more than one - fail
                return false;
            }

            // With exactly one match, passes only if that module is also the last in the group.
            // Example: [DI, PM, DO] fails, [DI, DO, PM] passes.
            return sortedModules.Last() == safetyModules.Last();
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

            // OrderBy is stable, so equal slot positions keep the group's own order.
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
