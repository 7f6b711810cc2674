/*
 * Builds a power supply device by passing the first article definition's Mlfb, and its children's
 * Mlfbs as accessories, to PowerSupplyCreator, which creates the device in the target group and
 * returns it.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using System.Linq;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles.DeviceCreators
{
    internal class BundleCreatorPowerSupply : BundleCreatorBase
    {
        public BundleCreatorPowerSupply(BundleDevice deviceDefinition, IResolver resolver) : base(deviceDefinition, resolver)
        {
        }

        public override IDevice Create(IGraph graph, IGroup targetGroup)
        {
            var ipcCreator = new PowerSupplyCreator(Resolver, CultureProvider);
            var children = DeviceDefinition.ArticleDefinitions.First().Children;
            // Absent children give an empty accessory sequence, so the creator never receives null
            // accessories.
            var accessoryMlfbs = children is null 
                ? Enumerable.Empty<string>() 
                : children.Select(c => c.Mlfb);

            return ipcCreator.Create(
                graph,
                targetGroup,
                mlfb: DeviceDefinition.ArticleDefinitions.First().Mlfb,
                accessories: accessoryMlfbs);
        }
    }
}
