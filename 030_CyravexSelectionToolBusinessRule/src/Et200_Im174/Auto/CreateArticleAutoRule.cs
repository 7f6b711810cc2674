/*
 * Gives each Im174 device a basic module when it has none. OnDeviceSelected records a
 * graph-and-device pair for each device without any module from GetArticlesAllWithOrderOnly. Then
 * creates a module from the BasicMlfb property, looked up by the device type id, and adds it to
 * the device in the global graph. It then sets the module's network interfaces and ports and
 * replaces the device subgraph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200_Im174.Auto
{
    public class CreateArticleAutoRule : BaseDeviceAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            // A device that already has any such module is not recorded, so Then never adds a
            // second one.
            if (device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).Any())
            {
                return;
            }

            WhenResults.Add(new RuleConstraint(new object[]
            {
                deviceGraph,
                device
            }, this));
        }

        public override void Then()
        {
            var results = GetWhenResultObjects<object[]>();
            var graph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (var result in results)
            {
                // Entries that are not exactly a graph-and-device pair, or whose second item is
                // null or not a Device, are skipped.
                if (result.Length != 2)
                {
                    continue;
                }

                if (result[0] is not ISolutionGraph deviceGraph || null == result[1] || result[1] is not Device device)
                {
                    continue;
                }


                var basicMlfb = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "BasicMlfb");

                // Device types without a BasicMlfb value get no module.
                if (basicMlfb.IsNull)
                {
                    continue;
                }

                var newModule = SolutionFactory.CreateModule(basicMlfb.AsString());
                // The new module copies the device's IsOrder flag before it is added.
                newModule.IsOrder = device.IsOrder;
                device.Add(newModule, graph);
                
                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(newModule, graph, ProductService);
                
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, graph, FactLocator);
            }

            // The rule is marked done after the loop even when every entry was skipped.
            MarkAsDone<CreateArticleAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "Im174" == d.DeviceTypeId);
        }
    }
}
