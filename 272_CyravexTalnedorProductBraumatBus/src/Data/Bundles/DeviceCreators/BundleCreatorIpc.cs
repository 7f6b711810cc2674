/*
 * Hands a bundle device definition to IpcCreator, which builds the device in the target group and
 * returns it, using the first article definition's Mlfb and its children's Mlfbs as accessories.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using System.Linq;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles.DeviceCreators
{
    internal class BundleCreatorIpc : BundleCreatorBase
    {
        public BundleCreatorIpc(BundleDevice deviceDefinition, IResolver resolver) : base(deviceDefinition, resolver)
        {
        }

        public override IDevice Create(IGraph graph, IGroup targetGroup)
        {
            var ipcCreator = new IpcCreator(Resolver, CultureProvider);
            // Null Children means no accessories; First() throws if the definition has no article
            // definitions.
            var accessoryMlfbs = DeviceDefinition.ArticleDefinitions.First().Children?.Select(c => c.Mlfb)
                ?? Enumerable.Empty<string>();

            return ipcCreator.Create(
                graph,
                targetGroup,
                mlfb: DeviceDefinition.ArticleDefinitions.First().Mlfb,
                accessories: accessoryMlfbs,
                ipcKindText: string.Empty);
        }
    }
}
