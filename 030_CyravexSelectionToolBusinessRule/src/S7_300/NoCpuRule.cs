/*
 * Warns on an S7_300 device that has no module of the Cpu article group in its racks, unless every
 * rack is a standalone rack. A rack counts as standalone only when it holds exactly one plugged
 * module and that module belongs to the StandaloneModule group.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Attributes;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    /// <summary>
    /// Business: NoCpuRule
    /// </summary>
    [Description("Checks if no CPU is selected for the device.")]
    public class NoCpuRule : BaseDeviceRuleS7300
    {
        /// <summary>
        /// Defines the type of rule
        /// </summary>
        public NoCpuRule()
        {
            RuleType = "Warning";
        }

        private int CountMembers(IEnumerable<Module> modules, string articleGroup)
        {
            return modules.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, articleGroup));
        }

        /// <summary>
        /// Returns true for any rack that is not standalone. Example: a rack holding one
        /// StandaloneModule is standalone; adding a second module, or leaving the rack empty, makes
        /// it not standalone.
        /// </summary>
        private bool IsNotStandaloneRack(ISolutionGraph deviceGraph, Rack rack)
        {
            var modules = rack.GetPluggedModules(deviceGraph).ToList();
            var standaloneModuleMountedInStandaloneRack = CountMembers(modules, "StandaloneModule") == 1 && modules.Count == 1;

            return !standaloneModuleMountedInStandaloneRack;
        }

        /// <inheritdoc/>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // get all modules plugged in racks
            var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();

            // One CPU anywhere in the device's racks satisfies the rule for all of its racks.
            if (CountMembers(modules, "Cpu") >= 1)
            {
                return;
            }

            // get all unplugged racks
            var unpluggedRacks = device.GetArticlesUnplugged<Rack>(deviceGraph);

            // With no racks, Any is false and no warning is raised, even though no CPU exists.
            if (unpluggedRacks.Any(rack => IsNotStandaloneRack(deviceGraph, rack)))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
            }
        }

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IterateDevices(d => "S7_300" == d.DeviceTypeId))
            {
                return false;
            }

            return true;
        }
    }
}
