/*
 * Runs the plugin data loader's setup steps in a fixed order and keeps what they produce for the
 * host. Configure registers plugin services, loads data sources before configuration, configures
 * the loader through a DesktopIocBridge over the same container wrapper, loads the
 * post-configuration data sources, adds extensible groups, copies the three provider lists and
 * registers motion-control accessors last. The provider properties stay null until Configure runs,
 * and DataSources holds both batches of sources.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping.Desktop;

public class DesktopPluginBootstrapper
{
    private readonly IPluginDataLoader _pluginDataLoader;
    private readonly List<DataSource> _dataSources = new List<DataSource>();

    public DesktopPluginBootstrapper(IPluginDataLoader pluginLoader)
    {
        _pluginDataLoader = pluginLoader;
    }

    public IEnumerable<PluginArticleContainerDataProviderWrapper> ArticleContainerDataProviders { get; private set; }
    public IEnumerable<PluginArticleDataProviderWrapper> ArticleDataProviders { get; private set; }
    public IEnumerable<DataSource> DataSources => _dataSources;
    public IEnumerable<PluginNetworkGraphicsProviderWrapper> NetworkGraphicsProviders { get; private set; }

    public void Configure(IIoCContainerWrapper wrapper, CultureInfo currentCulture, IExtensibleGroupRepository extensibleGroupRepository)
    {
        _pluginDataLoader.RegisterPluginServices(wrapper, null);

        IEnumerable<DataSource> dataSources = _pluginDataLoader.LoadPluginDataPreConfigure(wrapper, currentCulture);
        _dataSources.Add(dataSources);

        // The bridge reads host services through the same wrapper that the loader then configures,
        // so the services registered in the first step can be resolved by it.
        IIocBridge iocBridge = new DesktopIocBridge(wrapper);
        _pluginDataLoader.Configure(wrapper, iocBridge);

        IEnumerable<DataSource> postDataSources = _pluginDataLoader.LoadPluginDataPostConfigure(wrapper);
        _dataSources.Add(postDataSources);

        _pluginDataLoader.AddExtensibleGroupsTo(extensibleGroupRepository, null);

        ArticleDataProviders = _pluginDataLoader.ArticleDataProviders;
        ArticleContainerDataProviders = _pluginDataLoader.ArticleContainerDataProviders;
        NetworkGraphicsProviders = _pluginDataLoader.NetworkGraphicsProviders;

        _pluginDataLoader.RegisterMotionControlAccessors(wrapper);
    }
}
