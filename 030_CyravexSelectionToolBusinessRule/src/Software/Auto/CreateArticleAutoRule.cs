/*
 * Gives Open Development Kit devices that have no module in their graph a module built from the
 * device type's "BasicMlfb" article property. When picks the three device types. OnDeviceSelected
 * keeps only devices without a module and stores the per-device graph and the device as a
 * two-element array. Then unpacks each pair, adds the new module to the global solution graph,
 * clears ConfigurationIncomplete and replaces the device sub-graph. MarkAsDone runs at the end of
 * Then in every case, and the software completion gate waits for it.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Shared.Units;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Software.Auto
{
    /// <summary>
    /// Rule that creates an article a selected software that does not have any article
    /// </summary>
    public class CreateArticleAutoRule : BaseDeviceAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            // is article?
            if (device.GetArticlesAllWithOrderOnly<Module>(deviceGraph, false).Any())
            {
                return;
            }

            // Packing graph and device into one object[] lets Then recover both from a single when
            // result.
            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
        }

        public override void Then()
        {
            var objects = GetWhenResultObjects<object[]>();

            // This is the global graph, not the per-device graph stored in the result. The module
            // is added here, while the stored graph is what ReplaceDeviceSubGraph receives.
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (object[] o in objects)
            {
                // Entries that are not exactly two elements of the expected types are skipped
                // silently.
                if (o.Length != 2)
                {
                    continue;
                }

                var graph = o[0] as ISolutionGraph;
                var device = o[1] as Device;

                if (null == graph || null == device)
                {
                    continue;
                }

                // add article to graph
                ValueWithUnit articlePerId = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "BasicMlfb");

                // A null property value means the device type has no basic article. The device is
                // then left unchanged, but MarkAsDone still runs below.
                if (articlePerId.IsNull != true)
                {
                    var module = SolutionFactory.CreateModule(articlePerId.AsString());

                    // The module copies the device's order flag.
                    module.IsOrder = device.IsOrder;
                    device.Add(module, solutionGraph);

                    device.SetProperty("ConfigurationIncomplete", false, true);
                    RuleHelper.ReplaceDeviceSubGraph(graph, device, this, solutionGraph, FactLocator);
                }
            }

            // This is reached even when no pairs were processed, so the rule counts as done after
            // any run of Then.
            MarkAsDone<CreateArticleAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => d.DeviceTypeId == "OpenDevelopmentKit" ||
                                       d.DeviceTypeId == "OpenDevelopmentKitTarget" ||
                                       d.DeviceTypeId == "OpenDevelopmentKitTargetBundle");
        }
    }
}
