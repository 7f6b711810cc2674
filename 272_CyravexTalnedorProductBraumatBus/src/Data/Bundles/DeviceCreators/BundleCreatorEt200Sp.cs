/*
 * Turns a bundle device definition into a graph device through Et200SpBuilder: the device is first
 * created in the target group, then one article is attached using the first article definition's
 * Mlfb and the Mlfbs of that definition's children.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using System.Linq;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles.DeviceCreators
{
    internal class BundleCreatorEt200Sp : BundleCreatorBase
    {
        public BundleCreatorEt200Sp(BundleDevice deviceDefinition, IResolver resolver) : base(deviceDefinition, resolver)
        {
        }

        public override IDevice Create(IGraph graph, IGroup targetGroup)
        {
            var creator = new Et200SpBuilder(Resolver, CultureProvider);

            creator.CreateDevice(graph, targetGroup);

            // A missing child list gives an empty sequence rather than null.
            var mlfbs = DeviceDefinition.ArticleDefinitions
                .First()
                .Children?.Select(a => a.Mlfb) ?? Enumerable.Empty<string>();

            creator.AddArticle(DeviceDefinition.ArticleDefinitions.First().Mlfb, mlfbs);
            return creator.CreatedDevice;
        }
    }
}
