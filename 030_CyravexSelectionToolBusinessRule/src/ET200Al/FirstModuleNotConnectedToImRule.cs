/*
 * Warns when an ET200_AL device has a rack holding non-interface modules that the interface module
 * has no connection into. It finds the first unplugged rack holding an Interfacemodule-group
 * article, takes that rack's first such module and collects its graph connections. Each rack is
 * then tested for a connection whose target's parent rack is that rack. At most one warning is
 * added per device, and unlike the error rules nothing is retracted.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200Al
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Model.Helper;
    using Cyravex.Graph;
    using Cyravex.Rule;

    public class FirstModuleNotConnectedToImRule : BaseDeviceRuleEt200Al
    {
        public FirstModuleNotConnectedToImRule()
        {
            this.RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            
            if (null == device)
            {
                return;
            }

            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
            
            var rackWithIm = racks.FirstOrDefault(ra => ra.GetPluggedModules(deviceGraph)
                .Any(mod => this.ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule")));

            if (null == rackWithIm)
            {
                return;
            }

            var interfaceModule = rackWithIm.GetPluggedModules(deviceGraph)
                .ToList()
                .FirstOrDefault(mod => this.ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule"));

            if (null == interfaceModule)
            {
                return;
            }

            var connections = deviceGraph.GetConnections(interfaceModule)
                .ToList();

            // Example: racks A and B, with the interface module in A connected only to targets in
            // A. A passes, while B, holding a non-interface module and no connection, gets the
            // warning. A rack with only interface modules, or with no modules, is skipped.
            foreach (var rack in racks)
            {
                var connection = connections
                    .Where(item => item.Target is Identifiable)
                    .FirstOrDefault(item => deviceGraph.GetParent<Rack>(item.Target as Identifiable) == rack);

                var hasRackFurtherModules = rack.GetPluggedModules(deviceGraph)
                    .Any(mod => !this.ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule"));

                if (null != connection || !hasRackFurtherModules)
                {
                    continue;
                }

                this.ConstraintViolations.Add(
                    new RuleConstraintViolation()
                    {
                        Object = device, 
                        Rule = this
                    });
                
                // Returning here keeps the result to a single warning even when several racks
                // fail.
                return;
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            
            return IterateDevices(device => device.DeviceTypeId == "ET200_AL");
        }
    }
}
