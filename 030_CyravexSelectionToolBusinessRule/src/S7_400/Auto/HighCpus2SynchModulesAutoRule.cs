/*
 * For highly available S7_400 devices, gives each CPU module that carries exactly one synch module
 * a second one. Each CPU module plugged in a rack and belonging to the "Cpu" group is checked for
 * accessories in the "SynchModule" group. When there is exactly one, a copy with the same Mlfb is
 * tagged "CreatedByAutoRule" and added through the global solution graph. If anything was added,
 * the device subgraph is replaced.
 */
namespace Cyravex.SelectionTool.Business.Rules.S7_400.Auto
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Rule;
    using Cyravex.Rule.Fact;
    using Base;

    /// <summary>
    /// Rule that adds 2 synch modules if the cpu is highly available
    /// </summary>
    public class HighCpus2SynchModulesAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Base constructor
        /// </summary>
        public HighCpus2SynchModulesAutoRule()
        {
            this.RuleType = "Auto";
        }

        /// <summary>
		/// Event that occurs when a device is selected
		/// </summary>
		/// <param name="deviceGraph">Device graph</param>
		protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
        	var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            var device = this.GetDevice(deviceGraph);
            bool highlyAvailable = false;
            // If the property is missing or is not a string, the `as` cast yields null and
            // TryParse leaves false. Such devices are treated as not highly available.
            bool.TryParse(device["HighlyAvailable.Cpu.S7_400H"] as string, out highlyAvailable);

            // only if is highly available
            if (!highlyAvailable)
            {
                return;
            }

			// The list is materialised before the loop, which then adds accessories to these
			// modules.
			List<Module> cpuModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Where(mod => this.ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")).ToList();
            
            var addedSynchModules = false;

            foreach (var cpuModule in cpuModules)
            {
                var synchModules = cpuModule.GetAccessories(deviceGraph).Where(acc => this.ProductService.IsMemberOfArticleGroup(acc.Mlfb, "SynchModule")).ToList();
                // Only a count of exactly one triggers an addition. CPUs with zero synch modules,
                // or with two or more, are left alone. After one pass a CPU holds two, so running
                // the rule again adds nothing.
                if (synchModules.Count() == 1)
                {
                    // The copy uses the existing synch module's Mlfb, so both accessories are the
                    // same article.
                    var accessory = SolutionFactory.CreateAccessory(synchModules.First().Mlfb);
                    accessory.AddProperty("CreatedByAutoRule", bool.TrueString);
                    cpuModule.Add(accessory, solutionGraph);

                    addedSynchModules = true;
                }
            }

            if (addedSynchModules)
            {
                // Replacement happens once per device, only when at least one CPU gained a module.
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, this.FactLocator);
            }
        }

        /// <summary>
        /// Then method
        /// </summary>
        public override void Then()
        {
            base.Then();

            // This is the fact that AllAutoRulesCompletedRule waits for.
            this.FactLocator.Insert(new RulePassedFact<HighCpus2SynchModulesAutoRule>(), this);
        }

        /// <summary>
        /// When method.
        /// </summary>
        /// <returns>True or false</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // only possible for this device type
            return this.IterateDevices(d => "S7_400" == d.DeviceTypeId);
        }
    }
}
