/*
 * Requires every module plugged in an ET200_S device's racks, apart from exempt groups, to carry a
 * terminal module accessory. As in the PmdF1/PmdF2 rule, OnDeviceSelected stores a [deviceGraph,
 * device] pair in WhenResults and Then processes the pairs later. For each device, the modules'
 * article groups decide exemption. The first module with no accessory in group Terminalmodule
 * yields an error naming that module, and the device and its graph are retracted.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    [Serializable]
    public class TerminalmoduleMissingRule : BaseDeviceRuleEt200S
    {
        public TerminalmoduleMissingRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// Article groups whose modules need no terminal module; membership in any one exempts a
        /// module unless it is also in InterfacemoduleCompact.
        /// </summary>
        private readonly IEnumerable<string> _notForTerminalModuleList = new List<string>
        {
            "Interfacemodule",
            "DistanceModule",
            "DpMasterInterface"
        };

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (device == null) return;
            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
        }

        public override void Then()
        {
            base.Then();
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            // A missing global solution graph stops the whole pass with an exception before any
            // device is checked.
            if (solutionGraph == null) throw new NullReferenceException("solutionGraph");
            foreach (var whenResult in GetWhenResultObjects<object[]>())
            {
                if (whenResult.Length != 2) continue;
                var deviceGraph = whenResult[0] as ISolutionGraph;
                var device = whenResult[1] as Device;
                if (deviceGraph == null || device == null) continue;

                // Modules are visited in the order this call yields them, and that order decides
                // which module is reported.
                var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
                foreach (var module in pluggedModules)
                {
                    var moduleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                    // E.g. a module in DistanceModule is skipped, but one in both Interfacemodule
                    // and InterfacemoduleCompact is still checked, because the compact group
                    // cancels the exemption.
                    if (!moduleGroups.Contains("InterfacemoduleCompact") && moduleGroups.Intersect(_notForTerminalModuleList).Any())
                        continue;
                    // Any accessory whose article belongs to group Terminalmodule satisfies the
                    // module; its specific kind is not examined.
                    if (!module.GetAccessories(deviceGraph).Any(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "Terminalmodule")))
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { module } });
                        FactLocator.Retract(device);
                        FactLocator.Retract(deviceGraph);
                        // Break: the first offending module ends checking of this device only;
                        // remaining devices in this Then pass are still checked.
                        break;
                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;
            return this.IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
