/*
 * Drives TstPlugin subclasses through UnityHost, a host that wraps a Unity container as both
 * IIoCContainer and IResolver. A plug-in registers services in Configure(IServiceCollection, ...),
 * which the base Configure(host, ...) hands over to the host container. OnConfigured then resolves
 * those services to build modules, and GetProgramModules returns what OnConfigured built, so the
 * calls must come in that order. Other tests cover the base plug-in's defaults for texts and order
 * number conversion, the refusal of factory registrations, and the value checks and unit mapping
 * of Dalrilin property infos.
 */
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation.Dalrilin;
using Cyravex.Plugin.DeviceCreation.Dalrilin.MotorStarterProtector;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Microsoft.Extensions.DependencyInjection;
using Moq;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Cyravex.Base.Tests;

/// <summary>
///   The plug-in contract (049): a plug-in derived from TstPlugin is configured by a host that the test plays as the
///   desktop host does (Configure into its Unity container, both OnConfigured overloads, then GetProgramModules).
/// </summary>
public class PluginContractTests
{
    [Fact]
    public void Plugin_is_configured_into_the_host_container_and_hands_its_modules_to_the_host()
    {
        var container = new UnityContainer();
        var host = new UnityHost(container);
        var statistics = new Mock<IStatistics>();
        var backend = new Mock<IBackendServiceContainer>();
        // Statistics is reached through the backend container mock, so the plug-in's Record call
        // can be verified.
        backend.SetupGet(b => b.Statistics).Returns(statistics.Object);
        // Typed as the base class, so the calls below go through TstPlugin's own members.
        TstPlugin plugin = new SafetyLikePlugin();

        // DesktopPluginDataLoader: RegisterPluginServices, then Configure (OnConfigured, old overload first).
        plugin.Configure(host, null);
#pragma warning disable CS0618
        // SafetyLikePlugin does not override this obsolete overload, so only the base
        // implementation runs here.
        plugin.OnConfigured(host, new Mock<IServiceContainer>().Object);
#pragma warning restore CS0618
        // This overload builds the module from the host's ICounter and records the configured
        // event.
        plugin.OnConfigured(host, backend.Object, new Mock<IPlatformServiceContainer>().Object);
        // Only valid after OnConfigured: before it, _module is null, and the single module
        // returned would be null.
        var modules = plugin.GetProgramModules().ToList();

        var module = Assert.IsType<CountingModule>(Assert.Single(modules));
        // The service the plug-in registered in its IServiceCollection form lives in the host's container as a
        // singleton, and the module got that instance through the resolver.
        Assert.Same(container.Resolve<ICounter>(), module.Counter);
        Assert.Same(module.Counter, host.Resolve<ICounter>());
        // A new Counter has Count 0, formatted with the given culture.
        Assert.Equal("Counter 0", module.GetTitle(CultureInfo.InvariantCulture));
        Assert.Equal(typeof(CountingModule).FullName, module.PluginModuleId);
        // Exactly one Record call with the plug-in's event number, made from its OnConfigured.
        statistics.Verify(s => s.Record(SafetyLikePlugin.ConfiguredEvent), Times.Once);
    }

    [Fact]
    public void Base_plugin_knows_no_text_and_no_article_conversion()
    {
        // The host's sanity check asks for an unknown text id and an unknown article number; PluginRepository
        // drops conversions of type Unknown.
        var plugin = new SafetyLikePlugin();

        // A random GUID string can be no known text id, so the base answers null.
        Assert.Null(plugin.GetText(Guid.NewGuid().ToString(), CultureInfo.InvariantCulture));
        // One Unknown conversion per input, whether or not the input looks like an order number.
        Assert.All(plugin.ConvertMlfbs(new[] { "6ES7 000-0AA00-0AA0", "X" }), c => Assert.Equal(ConversionType.Unknown, c.Conversion));
        // Two inputs give two results, so nothing is dropped or merged.
        Assert.Equal(2, plugin.ConvertMlfbs(new[] { "A", "B" }).Count());
    }

    [Fact]
    public void Configure_hands_instances_over_and_refuses_factories()
    {
        var container = new UnityContainer();
        var counter = new Counter();
        // An instance registration reaches the host container as that same instance.
        new ServicesPlugin(s => s.AddSingleton<ICounter>(counter)).Configure(new UnityHost(container), null);
        Assert.Same(counter, container.Resolve<ICounter>());

        var factoryPlugin = new ServicesPlugin(s => s.AddSingleton<ICounter>(_ => new Counter()));
        // A registration made through a factory delegate is refused with NotSupportedException.
        Assert.Throws<NotSupportedException>(() => factoryPlugin.Configure(new UnityHost(new UnityContainer()), null));
    }

    [Fact]
    public void Property_infos_check_their_values_and_map_them_to_the_tool_unit()
    {
        var available = new List<ValueWithUnit> { StandardPropertyInfo.Iec };
        // Iec is the only available value, so constructing with Ul throws ArgumentException.
        Assert.Throws<ArgumentException>(() => new StandardPropertyInfo(StandardPropertyInfo.Ul, available));
        // A value of 5 is rejected against the bounds 0 and 4 given after it.
        Assert.Throws<ArgumentException>(() => new Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor.NumberNcContactsPropertyInfo(
            ValueWithUnit.Create(5, Unit.Number), ValueWithUnit.Create(0, Unit.Number), ValueWithUnit.Create(4, Unit.Number)));

        var capacity = new ShortCircuitBreakingCapacityIecFenroMex400VPropertyInfo(ValueWithUnit.Create(50000, Unit.Ampere));
        var mapped = capacity.GetMappedValue();
        Assert.Equal(Unit.KiloAmpere, mapped.Unit);
        // 50000 A maps to the tool unit kA and reads 50 in the invariant culture.
        Assert.Equal("50", mapped.AsString(CultureInfo.InvariantCulture));
    }

    public interface ICounter
    {
        int Count { get; }
    }

    public class Counter : ICounter
    {
        public int Count { get; set; }
    }

    private sealed class CountingModule : PluginModule
    {
        /// <summary>
        /// Takes the counter from its caller; in the plug-in test that is the singleton resolved
        /// from the host.
        /// </summary>
        public CountingModule(ICounter counter) => Counter = counter;

        public ICounter Counter { get; }

        public override string GetTitle(CultureInfo culture) => "Counter " + Counter.Count.ToString(culture);

        public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
        {
        }

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
        }
    }

    /// <summary>Like 276's plug-in: registers a service in the IServiceCollection form, builds its module in OnConfigured.</summary>
    private sealed class SafetyLikePlugin : TstPlugin
    {
        /// <summary>
        /// The event number the statistics mock is verified against.
        /// </summary>
        public const int ConfiguredEvent = 7;
        private CountingModule _module;

        public override Guid Id { get; } = new("6E276CD9-0000-4D17-A65A-15CF6747B381");

        /// <summary>
        /// A singleton type mapping; the first test shows that the host container then resolves one
        /// shared Counter.
        /// </summary>
        public override void Configure(IServiceCollection services, IFeatureService featureService)
            => services.AddSingleton<ICounter, Counter>();

        public override void OnConfigured(IResolver resolver, IBackendServiceContainer backendServices, IPlatformServiceContainer platformServices)
        {
            // Runs after Configure, by which time ICounter is already in the host container.
            _module = new CountingModule(resolver.Resolve<ICounter>());
            backendServices.Statistics.Record(ConfiguredEvent);
        }

        public override IEnumerable<PluginModule> GetProgramModules()
        {
            // A lazy iterator: _module is read when the sequence is enumerated, not when
            // GetProgramModules is called.
            yield return _module;
        }
    }

    private sealed class ServicesPlugin(Action<IServiceCollection> configure) : TstPlugin
    {
        public override Guid Id { get; } = Guid.NewGuid();

        /// <summary>
        /// Applies the registrations the test passes in, so one class covers both the instance case
        /// and the factory case.
        /// </summary>
        public override void Configure(IServiceCollection services, IFeatureService featureService) => configure(services);
    }

    /// <summary>The host's container as the desktop shell wraps it (267 IoCContainerWrapper).</summary>
    private sealed class UnityHost(IUnityContainer container) : IIoCContainer, IResolver
    {
        public void RegisterGlobal<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
            => container.RegisterType<TInterface, TImplementation>(new ContainerControlledLifetimeManager());

        /// <summary>
        /// Uses the same container-controlled lifetime as RegisterGlobal, so per-user and global
        /// registrations behave the same here.
        /// </summary>
        public void RegisterPerUser<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
            => container.RegisterType<TInterface, TImplementation>(new ContainerControlledLifetimeManager());

        /// <summary>
        /// Registers under TInterface rather than the runtime type of the instance, so a resolve by
        /// the interface finds it.
        /// </summary>
        public void RegisterInstance<TInterface>(TInterface instance) where TInterface : class
            => container.RegisterInstance(typeof(TInterface), instance, new ContainerControlledLifetimeManager());

        public TInterface Resolve<TInterface>() => container.Resolve<TInterface>();

        /// <summary>
        /// Answers default, which is null for reference types, when the type is not registered,
        /// instead of calling Resolve on it.
        /// </summary>
        public TInterface TryResolve<TInterface>() => container.IsRegistered<TInterface>() ? container.Resolve<TInterface>() : default;
    }
}
