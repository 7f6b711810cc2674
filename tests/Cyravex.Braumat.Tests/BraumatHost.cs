// The desktop host as the tests play it (016's DesktopPluginBootstrapper and DesktopPluginDataLoader: the plug-in
// created as PluginAssembliesLoader creates it, configured into the shell's Unity container, then OnConfigured with the
// host's backend and platform services); the shell program itself is not built here.
using System;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using Cyravex.Talnedor.Product.Braumat.Business;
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

    /// <summary>The actions that the plug-in registered for completed transactions.</summary>
    public List<Action<IGraph, GraphChangeSet>> TransactionActions { get; } = new();

    /// <summary>The status results that the plug-in stored, by rule id.</summary>
    public Dictionary<Guid, CalculationResult> Results { get; } = new();

    public BraumatHost()
    {
        (Graph, Store) = InMemoryGraph.Create();
        // The shell's own services that the plug-in resolves.
        Container.RegisterInstance<IDevicePropertiesStrategyRepository>(new DevicePropertiesStrategyRepository(Mock.Of<IProductService>()));
        Backend.SetupGet(b => b.Graph).Returns(Graph);
        Backend.Setup(b => b.TransactionNotification.Register(It.IsAny<Action<IGraph, GraphChangeSet>>()))
            .Callback((Action<IGraph, GraphChangeSet> action) => TransactionActions.Add(action));
        Backend.Setup(b => b.StatusCalculationService.UpdateResult(It.IsAny<IReadOnlyAccessor>(), It.IsAny<Guid>(), It.IsAny<CalculationResult>()))
            .Callback((IReadOnlyAccessor _, Guid rule, CalculationResult result) => Results[rule] = result);
        var host = new UnityHost(Container);

        Plugin.Configure(host, new Mock<IFeatureService>().Object);
        Plugin.OnConfigured(host, Backend.Object, new Mock<IPlatformServiceContainer> { DefaultValue = DefaultValue.Mock }.Object);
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
