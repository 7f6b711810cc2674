/*
 * Connects devices to a power supply over a 24 V DC network in a solution graph.
 * ConnectDevicesToPowerSupply first runs a newly built rules engine over the native devices. It
 * then reads each device's interfaces whose network type is "Dc24Volt", creates one network of
 * that type in the graph, and connects the devices' interfaces and one power-supply interface to
 * it. Each call builds its engine from services taken from the resolver, asserts the devices as
 * facts, fires the rules, retracts the facts and disposes the engine, so no rule state carries
 * over between calls.
 */
using Cyravex.Base;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Rules;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.Plugin;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.Braumat.Adapter;

public class Dc24VNetworkBuilder
{
    private readonly IResolver _resolver;
    private readonly ISolutionGraph _solutionGraph;

    /// <summary>
    /// The graph must be an IReadOnlyGraphImplementation, otherwise the cast throws
    /// InvalidCastException. Its underlying solution graph is kept for every later lookup.
    /// </summary>
    public Dc24VNetworkBuilder(IGraph graph, IResolver resolver)
    {
        _resolver = resolver;
        _solutionGraph = ((IReadOnlyGraphImplementation)graph).Graph;
    }

    public void ConnectDevicesToPowerSupply(IDevice powerSupply, params IDevice[] devices)
    {
        // The rules run over the devices and the power supply together, before any interfaces are
        // read, so the interfaces gathered below are those present after the rules have fired.
        CreateNetworkInterfaces(devices.Concat([powerSupply]));

        var powerSupplyNetworkInterfaces = GetDc24VoltNetworkInterfaces([GetNativeDevice(powerSupply)]).ToList();
        var devicesNetworkInterfaces = GetDc24VoltNetworkInterfaces(devices.Select(GetNativeDevice)).ToList();
        // With no 24 V interface on either side, no network is created and nothing is connected.
        if (!devicesNetworkInterfaces.Any() || !powerSupplyNetworkInterfaces.Any())
            return;

        var productService = _resolver.Resolve<IProductService>();
        var localeAppComponent = _resolver.Resolve<ILocaleAppComponent>();
        var network = NetworkHelper.CreateNetworkInLocalGraph(_solutionGraph, "Dc24Volt",
            localeAppComponent.CurrentCulture, productService);

        // Every interface of every device is connected, but only the first interface of the power
        // supply. The check above means that interface is never null here.
        foreach (var networkInterface in devicesNetworkInterfaces) ConnectNetworkInterface(networkInterface, network);

        ConnectNetworkInterface(powerSupplyNetworkInterfaces.FirstOrDefault(), network);
    }

    private void ConnectNetworkInterface(NetworkInterface? networkInterface, Network network)
    {
        NetworkHelper.Connect(_solutionGraph, networkInterface, network);
    }

    /// <summary>
    /// Registers the graph and the resolved services as globals, then adds the rules from
    /// RulesLoader. The transaction notification service is the no-op substitute below, not a
    /// resolved one.
    /// </summary>
    private RulesEngine CreateEngine()
    {
        var engine = new RulesEngine();
        var configuration = _resolver.Resolve<IConfiguration>();

        engine.AddGlobal(_solutionGraph);

        var productService = _resolver.Resolve<IProductService>();
        engine.AddGlobal(productService);
        engine.AddGlobal(_resolver.Resolve<ILocaleAppComponent>());
        engine.AddGlobal(_resolver.Resolve<ITextProvider<string>>());
        engine.AddGlobal(_resolver.Resolve<INetworkDevicePlacementService>());
        engine.AddGlobal(_resolver.Resolve<ICalculationServiceLocator>());
        engine.AddGlobal(_resolver.Resolve<IGroupService>());
        engine.AddGlobal(_resolver.Resolve<IChangeTrackingService>());
        engine.AddGlobal(_resolver.Resolve<IDc24VoltCalculatorRepository>().GetCalculators().ToList());
        engine.AddGlobal(new TransactionNotificationServiceSubstitute());
        engine.AddGlobal(configuration);
        engine.AddGlobal(_resolver.Resolve<IEquipmentIdentifierService>());

        var rulesManager = new RulesManager();

        rulesManager.Add(new RulesLoader(configuration, productService));

        rulesManager.AddToRulesEngine(engine);

        return engine;
    }

    private void CreateNetworkInterfaces(IEnumerable<IDevice> devices)
    {
        // Select is lazy, so each device is looked up in the graph only as RunEngine asserts it.
        // The using statement disposes the engine after the run.
        var assertDevices = devices.Select(GetNativeDevice);

        using var engine = CreateEngine();
        RunEngine(assertDevices, engine);
    }

    /// <summary>
    /// Flattens the interfaces of all devices and keeps only those whose network type equals
    /// "Dc24Volt" under an ordinal, case-sensitive comparison.
    /// </summary>
    private IEnumerable<NetworkInterface> GetDc24VoltNetworkInterfaces(IEnumerable<Device> devices)
    {
        return devices.SelectMany(device => device.GetNetworkInterfaces(_solutionGraph)
            .Where(n => n.NetworkType == "Dc24Volt"));
    }

    /// <summary>
    /// Maps a plugin-facing device to the graph's own Device with the same Id.
    /// </summary>
    private Device GetNativeDevice(IDevice device)
    {
        return _solutionGraph.GetIdentifiable<Device>(device.Id);
    }

    private void RunEngine(IEnumerable<Device> assertDevices, RulesEngine engine)
    {
        foreach (var assertedDevice in assertDevices) engine.Assert(assertedDevice);

        engine.FireAllRules();
        // Retracting all facts after firing leaves no asserted devices in the engine before it is
        // disposed.
        engine.RetractAll();
    }

    /// <summary>
    /// Satisfies ITransactionNotificationService with no behaviour. Attaching and detaching do
    /// nothing, and both getters yield empty sequences, so no notification callbacks are registered
    /// or run.
    /// </summary>
    private sealed class TransactionNotificationServiceSubstitute : ITransactionNotificationService
    {

        public void Attach(object target, Action<IList<IEnumerable<object>>> action)
        {
        }

        public void Attach(object target, Func<IList<IEnumerable<object>>, AbstractTransactionNotificationResult> func)
        {
        }

        public void Detach(object target)
        {
        }

        public IEnumerable<Action<IList<IEnumerable<object>>>> GetActions()
        {
            yield break;
        }

        public IEnumerable<Func<IList<IEnumerable<object>>, AbstractTransactionNotificationResult>> GetFunctions()
        {
            yield break;
        }
    }
}
