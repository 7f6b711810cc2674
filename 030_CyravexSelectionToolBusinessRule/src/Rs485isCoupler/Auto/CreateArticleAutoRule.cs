/*
 * Gives each Rs485isCoupler device without an ordered module one module, in two phases.
 * OnDeviceSelected records a two-element array of device graph and device in WhenResults. Then
 * reads the BasicMlfb property of the device type and creates a module from it, copying the
 * device's order flag. It adds the module to the global graph, attaches interfaces and ports, and
 * replaces the device sub-graph. The rule is marked done after the loop.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Rs485isCoupler.Auto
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

            // Unordered modules do not count, so a device that has only such modules still gets a
            // new one.
            if (device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).Any())
            {
                return;
            }

            // The order of the array matters: Then expects the graph at index 0 and the device at
            // index 1.
            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
        }

        public override void Then()
        {
            var whenResults = GetWhenResultObjects<object[]>();

            //this rule changes the solution graph and adds a module to the rs485isCoupler device
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            foreach (var objectArray in whenResults)
            {
                // Entries of any other shape are skipped without notice, as are the type
                // mismatches below.
                if (objectArray.Length != 2)
                {
                    continue;
                }

                if (objectArray[0] is not ISolutionGraph deviceGraph)
                {
                    continue;
                }

                if (objectArray[1] is not Device device)
                {
                    continue;
                }

                // look, if we have a BasicMlfb defined.
                var basicMlfb = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "BasicMlfb");
                // A device type without BasicMlfb gets no module and no warning.
                if (basicMlfb.IsNull)
                {
                    continue;
                }

                //create a module and the ports for the module
                var module = SolutionFactory.CreateModule(basicMlfb.AsString());
                module.IsOrder = device.IsOrder;
                device.Add(module, solutionGraph);

                // This is called after Add, with the same global graph the module was added to.
                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(module, solutionGraph, ProductService);

                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            }

            // The marker is set even if some devices were skipped above.
            MarkAsDone<CreateArticleAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "Rs485isCoupler" == d.DeviceTypeId);
        }
    }
}
