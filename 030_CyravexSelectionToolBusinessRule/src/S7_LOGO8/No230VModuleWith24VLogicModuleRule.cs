using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    /// <summary>
    /// Checks that no 230V modules are plugged with 24V logic module
    /// </summary>
    /// <contentType>description</contentType>
    /// <message target="context" xml:lang="en">
    /// It is not allowed to plug 230V modules with 24V logic modules.
    /// </message>
    public class No230VModuleWith24VLogicModuleRule : BaseDeviceRuleS7Logo8
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="No230VModuleWith24VLogicModuleRule"/>.
        /// </summary>
        public No230VModuleWith24VLogicModuleRule()
        {
            RuleType = RuleTypes.Error;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Executes any time a device for has been added to the solution graph.
        /// </summary>
        /// <param name="deviceGraph">A device with its best suited rack.</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }
            var rack = deviceGraph.GetRacks(device).FirstOrDefault();
            if (null == rack)
            {
                return;
            }

            // Logic modules are collected across all racks via the "Cpu" article group.
            var logicModules = device.GetPluggedModulesInRacksByArticleGroup("Cpu", deviceGraph, ProductService).ToList();

            // Nothing to check if no CPU is present, or if every CPU is itself 230V; with a mixed
            // set the rule still runs.
            if (!logicModules.Any() || logicModules.All(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Module230V")))
            {
                return;
            }

            // The CPUs themselves are excluded, so only the other modules are checked.
            var modulesWct = device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                .Where(mod => !logicModules.Contains(mod))
                .Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Module230V"))
                .Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, "CommunicationModule"))
                .Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, "LogoCmr")).ToList();

            if (modulesWct.Any())
            {
                // Only the first offending module is reported.
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Parent = device,
                    Object = modulesWct.First(),
                    Rule = this
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns true if a device of type LOGO is present.
        /// </summary>
        /// <returns>True: device is present; False: device is not present.</returns>
        public override bool When()
        {
            return base.When() && IterateDevices(d => "LOGO8" == d.DeviceTypeId);
        }

        #endregion
    }
}
