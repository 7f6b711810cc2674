/*
 * Builds a software controller device by giving SoftwareControllerCreator only the first article
 * definition's Mlfb. Children are not read here, so no accessories reach the device.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using System.Linq;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles.DeviceCreators
{
    internal class BundleCreatorSoftwareController : BundleCreatorBase
    {
        public BundleCreatorSoftwareController(BundleDevice deviceDefinition, IResolver resolver) : base(deviceDefinition, resolver)
        {
        }

        public override IDevice Create(IGraph graph, IGroup targetGroup)
        {
            var creator = new SoftwareControllerCreator(Resolver, CultureProvider);

            return creator.Create(
                graph,
                targetGroup,
                mlfb: DeviceDefinition.ArticleDefinitions.First().Mlfb);
        }
    }
}
