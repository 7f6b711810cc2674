/*
 * Base for the creators that place one device of a bundle definition into a graph group. It
 * resolves the culture provider once at construction, so the resolver must be able to supply it
 * then.
 */
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles.DeviceCreators;

internal abstract class BundleCreatorBase
{
    protected BundleCreatorBase(BundleDevice deviceDefinition, IResolver resolver)
    {
        Resolver = resolver;
        CultureProvider = Resolver.Resolve<ICultureProvider>();
        DeviceDefinition = deviceDefinition;
    }

    public abstract IDevice Create(IGraph graph, IGroup targetGroup);

    protected BundleDevice DeviceDefinition { get; }

    protected ICultureProvider CultureProvider { get; }

    protected IResolver Resolver { get; }
}
