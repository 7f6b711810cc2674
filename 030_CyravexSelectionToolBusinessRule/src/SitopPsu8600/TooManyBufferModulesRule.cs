/*
 * Error rule that limits how many modules from the buffer and UPS article groups one rack of a
 * matching device may hold. OnDeviceSelected counts those modules on each unplugged rack. For
 * every rack above MaxModules it adds a violation carrying the limit and retracts the device and
 * its graph from the fact locator.
 */
using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600
{
    public class TooManyBufferModulesRule : BaseDeviceRule
    {
        /// <summary>
        /// Limit per rack, with buffer and UPS modules counted together: two pass, three fail.
        /// </summary>
        private const int MaxModules = 2;

        public TooManyBufferModulesRule() : base()
        {
            this.RuleType = Cyravex.Rule.RuleTypes.Error;
        }

        private bool IsBufferOrUpsModule(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupNames.SitopPsu8600BufferModule) ||
                ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupNames.SitopPsu8600UpsModule);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // A null graph, or a graph without a device, yields no violation.
            if (deviceGraph is null)
            {
                return;
            }

            var device = GetDevice(deviceGraph);
            if (null == (Identifiable)device)
            {
                return;
            }

            var unpluggedMaster = device.GetArticlesUnplugged<Rack>(deviceGraph);
            foreach (var rack in unpluggedMaster)
            {
                // Only modules that pass IsBufferOrUpsModule are counted, so other plugged modules
                // do not use up the limit.
                var plugedModulesOnRack = rack.GetPluggedModules(deviceGraph)
                    .Where(IsBufferOrUpsModule)
                    .ToList();
                if (plugedModulesOnRack.Count() <= MaxModules)
                {
                    continue;
                }

                // Each rack over the limit adds its own violation, so two overfilled racks on one
                // device give two violations.
                ConstraintViolations.Add(new Cyravex.Rule.RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = [MaxModules],
                });

                // Invalidate the condition so that all other nested rules will never be able to fire this rule again.
                base.FactLocator.Retract(device);
                base.FactLocator.Retract(deviceGraph);
            }
        }

        /// <summary>
        /// Checks if the rule shall be executed.
        /// </summary>
        /// <returns>True if the business rule method Then() shall be executed.</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "SitopPsu8600" == d.DeviceTypeId);
        }
    }
}
