/*
 * Makes sure each Compact RTU device carries its base article. When selects devices by type id,
 * and OnDeviceSelected queues every matching device graph as a when-result. Then adds the article
 * named by the device type's "BasicMlfb" property, attaches its network interfaces and ports, and
 * replaces the device's subgraph in the solution graph.
 */
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.CompactRtu.Auto
{
    public class CreateArticleAutoRule : BaseDeviceAutoRule
    {
        #region Protected Instance Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Every matching device is queued without a check; whether an article is actually
            // needed is decided in Then.
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }
        #endregion
        #region Public Instance Methods

        public override void Then()
        {
            // Like the other auto rules, this one calls base.Then and marks itself done once the
            // devices are handled, since the completion rule waits on IsDone for it.
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);

                // The base article number comes from a property of the device type, so all devices
                // of one type receive the same number. A null property value skips the device.
                var baseMlfb = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "BasicMlfb");

                if (baseMlfb.IsNull)
                    continue;

                // Devices that already hold an article with this number are skipped, so firing
                // again adds no duplicate.
                if (device.GetArticlesAllWithOrderOnly<Article>(deviceGraph).Any(a => a.Mlfb == baseMlfb.AsString()))
                    continue;

                var article = SolutionProductHelper.CreateArticle(baseMlfb.AsString(), ProductService!, device.DeviceTypeId);
                // The new article takes over the device's order flag before it is added to the
                // device.
                article.IsOrder = device.IsOrder;
                device.Add(article, SolutionGraph);

                // Interfaces and ports are attached after the article is in the graph, and the
                // changed device's subgraph is then replaced.
                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);

                // update solution graph
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }

            base.Then();
            MarkAsDone<CreateArticleAutoRule>();
        }

        [DebuggerNonUserCode]
        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "CompactRtu" == d.DeviceTypeId);
        }
        #endregion
    }
}
