// Written from all its callers: the host (016 PluginAssembliesLoader, DesktopPluginDataLoader, DesktopPluginBootstrapper,
// PluginRepository, PrintManager, ArticleTranslator, TranslatorFactory, BackendServiceContainer) and the plug-ins
// (089 CpdDesktopPlugin via 091 CpdPluginBase, 270 and 276 Plugin).
using System.Globalization;
using Cyravex.Plugin.MotionControl;
using Cyravex.Plugin.TstEcad;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.TstEcad;
using Microsoft.Extensions.DependencyInjection;

namespace Cyravex.Plugin;

/// <summary>
///   Base class of every plug-in that the desktop host loads from a plug-in assembly.
/// </summary>
/// <remarks>
///   The host creates the instance, then calls <see cref="Configure(IIoCContainer, IFeatureService)" /> (register
///   services into the shared container), then both <c>OnConfigured</c> overloads (the older one with the single
///   service container first), and from then on asks the plug-in for its contributions: program modules, device and
///   group types, catalog entries, menus, texts, data providers. Every contribution is empty unless overridden.
/// </remarks>
[PublicAPI]
public abstract class TstPlugin
{
    /// <summary>
    ///   The fixed identity of the plug-in; its storage, settings and statistics are filed under it.
    /// </summary>
    public abstract Guid Id { get; }

    /// <summary>
    ///   Text that the host prints over the reports while this plug-in is loaded; null for none.
    /// </summary>
    public virtual string Watermark => null;

    /// <summary>
    ///   Registers the plug-in's services into the host's container. By default the services that
    ///   <see cref="Configure(IServiceCollection, IFeatureService)" /> registers are handed over to the container:
    ///   singletons as global services, the other lifetimes per user, instances as instances.
    /// </summary>
    public virtual void Configure(IIoCContainer container, IFeatureService featureService)
    {
        var services = new ServiceCollection();
        Configure(services, featureService);
        if (container == null)
        {
            return;
        }

        foreach (var descriptor in services)
        {
            if (descriptor.ImplementationInstance != null)
            {
                RegisterGeneric(container, nameof(IIoCContainer.RegisterInstance), new[] { descriptor.ServiceType }, descriptor.ImplementationInstance);
            }
            else if (descriptor.ImplementationType != null)
            {
                var method = descriptor.Lifetime == ServiceLifetime.Singleton ? nameof(IIoCContainer.RegisterGlobal) : nameof(IIoCContainer.RegisterPerUser);
                RegisterGeneric(container, method, new[] { descriptor.ServiceType, descriptor.ImplementationType });
            }
            else
            {
                throw new NotSupportedException($"Service {descriptor.ServiceType} is registered by a factory, which the desktop container does not take; register a type or an instance.");
            }
        }
    }

    /// <summary>
    ///   Registers the plug-in's services in the form that the desktop and the cloud host share.
    /// </summary>
    public virtual void Configure(IServiceCollection services, IFeatureService featureService)
    {
    }

    /// <summary>
    ///   Called once the host's services are registered, with all services of the plug-in in one container.
    /// </summary>
    [Obsolete("Use overload with platformServices")]
    public virtual void OnConfigured(IResolver resolver, IServiceContainer services)
    {
    }

    /// <summary>
    ///   Called once the host's services are registered; the plug-in builds its objects here.
    /// </summary>
    public virtual void OnConfigured(IResolver resolver, IBackendServiceContainer backendServices, IPlatformServiceContainer platformServices)
    {
    }

    public virtual IEnumerable<PluginModule> GetProgramModules() => Enumerable.Empty<PluginModule>();

    public virtual IEnumerable<PluginDeviceType> GetDeviceTypes() => Enumerable.Empty<PluginDeviceType>();

    public virtual IEnumerable<ExtensibleGroupType> GetExtensibleGroupTypes() => Enumerable.Empty<ExtensibleGroupType>();

    public virtual IEnumerable<PluginNetworkType> GetNetworkTypes() => Enumerable.Empty<PluginNetworkType>();

    public virtual IEnumerable<PluginCatalogEntry> GetCatalogEntries() => Enumerable.Empty<PluginCatalogEntry>();

    public virtual IEnumerable<MenuItem> GetMainMenuImportItems() => Enumerable.Empty<MenuItem>();

    public virtual IEnumerable<MenuItem> GetMainMenuExportItems() => Enumerable.Empty<MenuItem>();

    public virtual IEnumerable<PluginCommandPlacement> GetPluginCommandPlacements() => Enumerable.Empty<PluginCommandPlacement>();

    public virtual IEnumerable<DisclaimerInfo> GetDisclaimers() => Enumerable.Empty<DisclaimerInfo>();

    public virtual IEnumerable<PluginArticleDataProvider> GetArticleDataProviders() => Enumerable.Empty<PluginArticleDataProvider>();

    public virtual IEnumerable<PluginArticleContainerDataProvider> GetArticleContainerDataProviders() => Enumerable.Empty<PluginArticleContainerDataProvider>();

    public virtual IEnumerable<PluginNetworkGraphicsProvider> GetNetworkGraphicsProviders() => Enumerable.Empty<PluginNetworkGraphicsProvider>();

    public virtual IEnumerable<IMotionControlConnectionAccessor> GetMotionControlConnectionAccessors() => Enumerable.Empty<IMotionControlConnectionAccessor>();

    /// <summary>
    ///   Paths of the XAML resource dictionaries in the plug-in assembly that the host merges into the application.
    /// </summary>
    public virtual IEnumerable<string> GetResourceDictionaries() => Enumerable.Empty<string>();

    /// <summary>
    ///   The data of the plug-in's objects for the ECAD export; by default one that has no value for any object.
    /// </summary>
    public virtual IQuadatoExportDataProvider GetQuadatoExportDataProvider() => NoQuadatoExportData.Instance;

    /// <summary>
    ///   The plug-in's text of an id; null for an id the plug-in does not know.
    /// </summary>
    public virtual string GetText(string textId, CultureInfo culture) => null;

    /// <summary>
    ///   What becomes of article numbers that the plug-in replaced or dropped; by default it knows none of them.
    /// </summary>
    public virtual IEnumerable<ProductConversion> ConvertMlfbs(IEnumerable<string> mlfbs)
        => (mlfbs ?? Enumerable.Empty<string>()).Select(mlfb => new ProductConversion(mlfb, null, ConversionType.Unknown)).ToList();

    public virtual IEnumerable<ProductConversion> ConvertMlfbs(IEnumerable<IReadOnlyArticle> articles)
        => (articles ?? Enumerable.Empty<IReadOnlyArticle>()).Select(article => new ProductConversion(article.Mlfb, null, ConversionType.Unknown)).ToList();

    /// <summary>
    ///   Asked before a project file is opened; false keeps the file from being loaded.
    /// </summary>
    public virtual bool CanGraphBeLoaded(IReadOnlyGraph graph, Version sourceVersion, Version appVersion) => true;

    /// <summary>
    ///   Lets the plug-in migrate its objects in a project file written by another version.
    /// </summary>
    public virtual void RepairSolutionGraph(IGraph graph, Version sourceVersion, Version appVersion)
    {
    }

    /// <summary>
    ///   Called after a project was opened.
    /// </summary>
    public virtual void OnProjectedLoaded()
    {
    }

    /// <summary>
    ///   Called before the open project is closed.
    /// </summary>
    public virtual void OnProjectClosing()
    {
    }

    private static void RegisterGeneric(IIoCContainer container, string methodName, Type[] typeArguments, params object[] arguments)
    {
        var method = typeof(IIoCContainer).GetMethod(methodName)!.MakeGenericMethod(typeArguments);
        try
        {
            method.Invoke(container, arguments);
        }
        catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    /// <summary>
    ///   The ECAD export data of a plug-in that has none: every property is a null value.
    /// </summary>
    private sealed class NoQuadatoExportData : IQuadatoExportDataProvider
    {
        internal static readonly NoQuadatoExportData Instance = new();

        private static ValueWithUnit None => ValueWithUnit.CreateNull(Unit.Number);

        public ValueWithUnit Provide(EcadExportProperty property, IReadOnlyDevice forDevice) => None;

        public ValueWithUnit Provide(EcadExportProperty property, IReadOnlyArticle forArticle) => None;

        public ValueWithUnit Provide(EcadExportProperty property, IReadOnlyNetworkInterface forInterface) => None;

        public ValueWithUnit Provide(EcadExportProperty property, IReadOnlyNetworkPort forPort) => None;

        public ValueWithUnit Provide(EcadExportProperty property, IReadOnlyExtensibleGroup extensibleGroup) => None;
    }
}
