/*
 * Adapts a plugin network graphics provider to business Device objects. Each call wraps the device
 * in a ReadOnlyDeviceAccessor, built with graph accessor services taken from the service locator,
 * and then asks the provider.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public class PluginNetworkGraphicsProviderWrapper
{
    private readonly PluginNetworkGraphicsProvider _provider;

    public PluginNetworkGraphicsProviderWrapper(PluginNetworkGraphicsProvider provider)
    {
        _provider = provider;
    }

    public PluginNetworkGraphicsInfo? GetNetworkGraphics(Cyravex.Business.SelectionTool.Model.Device device)
    {
        IReadOnlyDevice accessor = new ReadOnlyDeviceAccessor(ServiceLocator.Current.GetInstance<IGraphAccessorServices>(), device);
        return _provider.GetNetworkGraphics(accessor);
    }
}
