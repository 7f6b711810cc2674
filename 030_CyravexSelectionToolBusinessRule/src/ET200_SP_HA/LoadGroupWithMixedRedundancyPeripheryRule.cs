/*
 * Flags an ET200_SP_HA device where neighbouring periphery modules switch between redundant and
 * non-redundant without an infeed at the switch. Each periphery module is compared with the module
 * in its predecessor slot. A pair is a violation only when the predecessor is also periphery, the
 * redundancy types differ and the later module's terminal block is not an infeed. The first such
 * module ends the check with one violation that lists it, and the device and its graph are
 * retracted.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class LoadGroupWithMixedRedundancyPeripheryRule : BaseDeviceRuleEt200SpHa
    {
        public LoadGroupWithMixedRedundancyPeripheryRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(Device device)
        {
            List<Module> peripheryModules = GetPeripheryModules(device).ToList();
            if (!peripheryModules.Any())
            {
                return;
            }

            foreach (var module in peripheryModules)
            {
                var moduleInPreviousSlot = GetModuleInPreviousSlot(module);
                // Because IsWithInfeed is evaluated last, its exception can only arise for a
                // module whose periphery predecessor has a differing redundancy type.
                if (null == moduleInPreviousSlot ||
                    !IsPeriphery(moduleInPreviousSlot) ||
                    IsSameRedundancyType(module, moduleInPreviousSlot) ||
                    IsWithInfeed(module))
                {
                    continue;
                }

                CreateViolation(device, module);
                return;
            }
        }

        private void CreateViolation(Device device, Module violatingModule)
        {
            ConstraintViolations.Add(new() { Object = device, Rule = this, InvolvedObjects = [violatingModule]});

            FactLocator.Retract(device);
            RetractDeviceGraph(device);
        }

        /// <summary>
        /// A periphery module without a terminal block accessory raises SolutionGraphException
        /// instead of returning false. Infeed means the terminal block's Einspeisung property
        /// equals the string value Mit.
        /// </summary>
        private bool IsWithInfeed(Module peripheryModule)
        {
            var terminalblock = SolutionGraph.GetAccessories(peripheryModule)
                                             .FirstOrDefault(acc => Et200SpHaHelper.IsTerminalblock(ProductService, acc.Mlfb));

            if (null == terminalblock)
            {
                throw new SolutionGraphException("Plugged Module " + peripheryModule.Mlfb + " without Terminalblock in ET200 SP HA.");
            }

            return ProductService.GetArticlePropertyValue(terminalblock.Mlfb, "Einspeisung")
                                 .Equals(Shared.Units.ValueWithUnit.Create("Mit", Shared.Units.Unit.String, null));
        }

        /// <summary>
        /// A module counts as redundant if it is a redundant periphery module or the right half of
        /// a redundant pair. Example: a non-redundant predecessor followed by a right half gives
        /// false against true, so the types differ.
        /// </summary>
        private bool IsSameRedundancyType(Module module, Module moduleInPreviousSlot)
        {
            var isRedundant = Et200SpHaHelper.IsPeripheryModuleRedundant(ProductService, SolutionGraph, module) ||
                              Et200SpHaHelper.IsModuleRightHalfOfRedundantPair(ProductService, SolutionGraph, module);

            var isRedundantInPrevious = Et200SpHaHelper.IsPeripheryModuleRedundant(ProductService, SolutionGraph, moduleInPreviousSlot) ||
                                        Et200SpHaHelper.IsModuleRightHalfOfRedundantPair(ProductService, SolutionGraph, moduleInPreviousSlot);

            return isRedundant == isRedundantInPrevious;
        }

        /// <summary>
        /// Returns null when the module has no incoming slot, that slot has no predecessor, or
        /// nothing is plugged there.
        /// </summary>
        private Module GetModuleInPreviousSlot(Module module)
        {
            var firstSlot = module.GetSlotsIncoming(SolutionGraph).FirstOrDefault();
            if (null == firstSlot)
            {
                return null;
            }

            var previousSlot = firstSlot
                               .GetPredecessorSlot(SolutionGraph, true);
            if (null == previousSlot)
            {
                return null;
            }

            return previousSlot.PluggedModule(SolutionGraph);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        }
    }
}
