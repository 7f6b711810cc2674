// The desktop host as the tests play it (016's DesktopPluginBootstrapper and DesktopPluginDataLoader: the plug-in
// created as PluginAssembliesLoader creates it, configured into the shell's Unity container, then OnConfigured with the
// host's backend and platform services); the shell program itself is not built here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.Prism.Tests;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using Cyravex.Talnedor.Product.Braumat.Business;
using Cyravex.Text;
using Dalrilin.CPD.Designer.Tests;
using Moq;
using Unity;
using Unity.Lifetime;

namespace Cyravex.Braumat.Tests;

/// <summary>
/// The loader creates a plug-in only from an assembly that passes its signature check (WinVerifyTrust and the trusted
/// keys, which an unsigned build here does not pass); that check stays in force, and the host starts behind it with the
/// instance that CreatePluginInstances would make.
/// </summary>
public sealed class BraumatHost
{
    public UnityContainer Container { get; } = new();
    public BraumatPlugin Plugin { get; } = (BraumatPlugin)Activator.CreateInstance(typeof(BraumatPlugin));
    public IGraph Graph { get; }
    public InMemoryGraph Store { get; }
    public Mock<IBackendServiceContainer> Backend { get; } = new() { DefaultValue = DefaultValue.Mock };
    public Mock<IServiceContainer> Services { get; } = new() { DefaultValue = DefaultValue.Mock };
    public Mock<IPluginPopupService> Popup { get; } = new();

    /// <summary>The actions that the plug-in registered for completed transactions.</summary>
    public List<Action<IGraph, GraphChangeSet>> TransactionActions { get; } = new();

    /// <summary>The status results that the plug-in stored, by rule id.</summary>
    public Dictionary<Guid, CalculationResult> Results { get; } = new();

    private static readonly DevicePropertiesStrategyRepository Strategies = new(Mock.Of<IProductService>());

    public BraumatHost()
    {
        (Graph, Store) = InMemoryGraph.Create();
        // The shell's own services that the plug-in resolves; the adapter adds its strategy once per process.
        Container.RegisterInstance<IDevicePropertiesStrategyRepository>(Strategies);
        Backend.SetupGet(b => b.Graph).Returns(Graph);
        Backend.Setup(b => b.TransactionNotification.Register(It.IsAny<Action<IGraph, GraphChangeSet>>()))
            .Callback((Action<IGraph, GraphChangeSet> action) => TransactionActions.Add(action));
        Backend.Setup(b => b.StatusCalculationService.UpdateResult(It.IsAny<IReadOnlyAccessor>(), It.IsAny<Guid>(), It.IsAny<CalculationResult>()))
            .Callback((IReadOnlyAccessor _, Guid rule, CalculationResult result) => Results[rule] = result);
        Services.SetupGet(s => s.PopupService).Returns(Popup.Object);
        var host = new UnityHost(Container);
        InstallLocator();

        Plugin.Configure(host, new Mock<IFeatureService>().Object);
#pragma warning disable CS0618 // the loader calls both overloads, the older one first
        Plugin.OnConfigured(host, Services.Object);
#pragma warning restore CS0618
        Plugin.OnConfigured(host, Backend.Object, new Mock<IPlatformServiceContainer> { DefaultValue = DefaultValue.Mock }.Object);
    }

    /// <summary>The catalog popup answers with what the user chooses in the catalog it shows: items with their counts.</summary>
    public void Choose(Func<Catalog, IEnumerable<(Catalog Item, int Count)>> choice)
    {
        Popup.Setup(p => p.ShowCatalog(It.IsAny<CatalogPopupDefinition>())).Returns((CatalogPopupDefinition definition) =>
            Internal<CatalogPopupResult>(choice(definition.Root).Select(c => Internal<CatalogResult>(c.Item, c.Count)).ToList()));
    }

    private static T Internal<T>(params object[] args) => (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic, null, args, null);

    /// <summary>
    /// The shell's services that plug-in commands and texts take from the service locator: a command writes through
    /// the host's graph in a transaction whose rules pass; texts read as their ids.
    /// </summary>
    private void InstallLocator()
    {
        var services = new Dictionary<Type, object>
        {
            [typeof(ISolutionGraph)] = Mock.Of<ISolutionGraph>(),
            [typeof(ITextProvider<string>)] = Mock.Of<ITextProvider<string>>(),
        };
        foreach (var name in new[] { "IGraphAccessorFactory", "IGraphTransactionAccessor", "IGraphAccessorServices", "IPluginTextProvider" })
        {
            var type = typeof(PluginCommand).Assembly.GetType("Cyravex.Plugin." + name)!;
            services[type] = HostAccessors.Create(type, Graph);
        }

        Locator.Install(services);
    }

    /// <summary>The host's internal plug-in services: the accessor factory hands out the host's graph, rules pass, no texts.</summary>
    public class HostAccessors : DispatchProxy
    {
        private IGraph _graph;

        public static object Create(Type type, IGraph graph)
        {
            var proxy = Create(type, typeof(HostAccessors));
            ((HostAccessors)proxy)._graph = graph;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
        {
            "CreateWriteAccessor" or "CreateReadAccessor" => _graph,
            "TryFireAllRules" => true,
            _ => null
        };
    }

    /// <summary>A process-control device (its configuration is stored on it) in the project.</summary>
    public IDevice AddBraumatDevice() => Store.Project.CreateDevice(new HostDeviceType(BraumatDeviceTypeIds.BraumatDevice), "Braumat");

    /// <summary>The host after a transaction: each registered action gets a write accessor of the graph.</summary>
    public void CompleteTransaction()
    {
        foreach (var action in TransactionActions)
        {
            action(Graph, null);
        }
    }

    /// <summary>A device type of a loaded project, known by its id.</summary>
    private sealed class HostDeviceType(Guid id) : PluginDeviceType
    {
        protected override Guid PluginDeviceTypeId => id;

        public override string GetText(System.Globalization.CultureInfo culture) => id.ToString();
    }

    /// <summary>The shell's container as its IoC wrapper hands it to the plug-ins.</summary>
    private sealed class UnityHost(IUnityContainer container) : IIoCContainer, IResolver
    {
        public void RegisterGlobal<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
            => container.RegisterType<TInterface, TImplementation>(new ContainerControlledLifetimeManager());

        public void RegisterPerUser<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
            => container.RegisterType<TInterface, TImplementation>(new ContainerControlledLifetimeManager());

        public void RegisterInstance<TInterface>(TInterface instance) where TInterface : class
            => container.RegisterInstance(typeof(TInterface), instance, new ContainerControlledLifetimeManager());

        public TInterface Resolve<TInterface>() => container.Resolve<TInterface>();

        public TInterface TryResolve<TInterface>() => container.IsRegistered<TInterface>() ? container.Resolve<TInterface>() : default;
    }
}
