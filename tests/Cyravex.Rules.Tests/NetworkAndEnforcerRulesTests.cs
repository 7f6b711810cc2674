/*
 * Tests AS-Interface default addressing, IO-Link slot creation, order-list accessory counts and
 * the ET 200iSP slot enforcer. The first two tests run one rule through a RulesEngine set up with
 * GeneralInitial and a group named Family. The accessory test calls OrderListAccessoriesUpdater
 * directly. The enforcer test builds a RuleFactory from the fakes of RulesPrototypeTests and
 * collects every rule's results into that class's non-public ResultList through reflection. It
 * then runs the enforcers in priority order against the graph.
 */
using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.SelectionTool.Business.Rules.IoLink.Auto;
using Cyravex.SelectionTool.Business.Rules.Networks.AsInterface.Auto;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Enforcers;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Xunit;
using ProductData = Cyravex.Rules.Tests.Et200SpRackSlotRulesTests.ProductData;

namespace Cyravex.Rules.Tests;

/// <summary>
/// AS-Interface default addresses, IO-Link slot count and the ET 200SP/ET 200iSP enforcers of the rules prototype.
/// </summary>
public class NetworkAndEnforcerRulesTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets a fresh graph.
    /// </summary>
    private readonly ISolutionGraph _graph = SolutionFactory.CreateGraph();

    private RulesEngine Run(IProductService productData, IRule rule, params object[] facts)
    {
        var engine = new RulesEngine();
        engine.AddGlobal(_graph);
        engine.AddGlobal(productData);
        var initial = new RulesGroup("Cyravex.SelectionTool.Business.Rules.GeneralInitial", new NormalizedFunc<object>(o => true), [new CreateDeviceGraphRule()]);
        // Every rule here runs under the same namespace, ...Rules.Family, whatever family it
        // belongs to.
        var family = new RulesGroup("Cyravex.SelectionTool.Business.Rules.Family", new NormalizedFunc<object>(o => true), [rule]);
        foreach (var group in new[] { initial, family })
        {
            foreach (var r in group.Rules) engine.AddRule(r);
            engine.AddGroup(group);
        }
        engine.Assert(facts);
        engine.FireAllRules([initial], [family], []);
        return engine;
    }

    /// <summary>
    /// Adds one slave device whose module carries an ASi interface at the given address, which may
    /// be null for an unaddressed port. The interface is then connected to the network.
    /// </summary>
    private NetworkInterface AsiInterface(Network network, string address)
    {
        // Counting the existing devices names the slaves Slave0, Slave1 and so on.
        var device = SolutionFactory.CreateDevice("Slave" + _graph.GetIdentifiables<Device>().Count(), "AsInterface");
        _graph.AddNode(device);
        var module = SolutionFactory.CreateModule("SLAVE");
        device.Add(module, _graph);
        var networkInterface = SolutionFactory.CreateNetworkInterface("ASi", "AsInterface", 0);
        networkInterface.Address = address;
        module.Add(networkInterface, _graph);
        _graph.Connect(networkInterface, network);
        return networkInterface;
    }

    [Fact]
    public void PortsOnASecondAsInterfaceNetworkGetNoAddressTakenThere()
    {
        var first = SolutionFactory.CreateNetwork("AsInterface");
        var second = SolutionFactory.CreateNetwork("AsInterface");
        _graph.AddNode(first);
        _graph.AddNode(second);
        var onFirst = AsiInterface(first, null);
        var onSecond = AsiInterface(second, null);
        // The third slave already holds 2A on the second network, while the first two slaves have
        // no address.
        AsiInterface(second, "2A");

        // Only the two unaddressed interfaces are asserted as facts; the slave holding 2A exists
        // only in the graph.
        var engine = Run(ProductData.Create(), new DefaultAddressAutoRule(), onFirst, onSecond);

        Assert.Equal("1A", onFirst.Address);
        // One network a pass, as for Profibus and Ethernet: 2A, taken on the second network, is not handed out.
        Assert.Null(onSecond.Address);
        // No violation is expected, even though onSecond is left without an address.
        Assert.Empty(engine.ConstraintViolations);
    }

    [Fact]
    public void IoLinkSlotsAddedAfterTheFirstModuleAreNamedByTheirPosition()
    {
        // One IO-Link device with a rack holding a single slot "0", plugged with the master
        // module.
        var device = SolutionFactory.CreateDevice("IoLink", "IoLink");
        _graph.AddNode(device);
        var rack = SolutionFactory.CreateRack("RACK");
        device.Add(rack, _graph, 0);
        var slot = SolutionFactory.CreateSlot("0", 0);
        rack.Add(slot, 0, _graph);
        slot.Add(SolutionFactory.CreateModule("MASTER"), _graph);
        // Properties is replaced with a new map that gives MASTER an IoLinkAdditionalPortCount of
        // 3, as a number.
        var productData = ProductData.Create();
        ((ProductData)(object)productData).Properties = new() { [("MASTER", "IoLinkAdditionalPortCount")] = 3.0.As(Unit.Number) };

        // The NotExistsRackAutoRule fact is asserted so the slot-count rule can act on the rack
        // that already exists.
        Run(productData, new ChangeSlotCountByFirstModuleAutoRule(), device, new RulePassedFact<NotExistsRackAutoRule>());

        var slots = rack.GetSlots(_graph).OrderBy(s => s.SlotPositionInRack).ToList();
        // Three additional ports plus slot 0 give positions 0..3, each named by its position.
        Assert.Equal([0, 1, 2, 3], slots.Select(s => s.SlotPositionInRack));
        Assert.Equal(["0", "1", "2", "3"], slots.Select(s => s.Name));
    }

    [Fact]
    public void NewAutoAddedAccessoryGetsTheRequiredQuantity()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");

        // Asks for 3 of an article that the fresh order list does not contain yet.
        new OrderListAccessoriesUpdater().AdjustAccessoryCount("IO-SOCKET", 3, graph);

        // Exactly one article must end up in the SingleArticles container, with a proposed
        // quantity of 3.
        var article = Assert.Single(graph.GetArticles<Article>(graph.GetArticleContainer("SingleArticles")));
        Assert.Equal("IO-SOCKET", article.Mlfb);
        Assert.Equal(3, article.ProposedOrderQuantity);
    }

    [Fact]
    public void Et200IspRackWithOnlyPowerSupplyAndInterfaceModuleSlotsGetsItsModuleSlots()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        // The device is created under the project through graph.CreateDevice rather than added as
        // a bare node.
        var device = graph.CreateDevice(graph.GetProjects(graph.GetSolution()).First(), "Station", "ET200_ISP");
        var rack = SolutionFactory.CreateRack("RACK-ISP");
        device.Add(rack, graph, 0);
        foreach (var (name, kind) in new[] { ("1", "PS"), ("2", "IM") })
        {
            // Slots "1" and "2" sit at positions 0 and 1, each tagged with a Kind of PS or IM.
            var slot = SolutionFactory.CreateSlot(name, int.Parse(name) - 1);
            slot["Kind"] = kind;
            rack.Add(slot, slot.SlotPositionInRack, graph);
        }
        rack.GetSlot(1, graph).Add(SolutionFactory.CreateModule("IM-ISP"), graph);
        // The fake product service lists IM-ISP under Interfacemodule and Profibus; the other four
        // services are fakes created with no arguments.
        var factory = new RuleFactory(RulesPrototypeTests.Fake<IProductService>.Create(("IM-ISP", "Interfacemodule"), ("IM-ISP", "Profibus")),
            RulesPrototypeTests.Fake<ICalculationServiceLocator>.Create(), RulesPrototypeTests.Fake<IFeatureService>.Create(),
            RulesPrototypeTests.Fake<IDeviceFactoryService>.Create(), RulesPrototypeTests.Fake<IUniqueEquipmentIdentifierService>.Create());
        // The result list of RulesPrototypeTests, as the program's rule engine joins the rules' results.
        var results = (IReadOnlyResultList)Activator.CreateInstance(typeof(RulesPrototypeTests).GetNestedType("ResultList", BindingFlags.NonPublic)!,
            factory.Rules(graph).SelectMany(rule => rule.Execute()))!;

        // Enforcers run in ascending PriorityGroup.Priority, each against the same result list and
        // graph.
        foreach (var enforcer in factory.Enforcers().OrderBy(e => e.PriorityGroup.Priority)) enforcer.Execute(results, graph);

        var slots = rack.GetSlots(graph).OrderBy(s => s.SlotPositionInRack).ToList();
        // 34 slots at positions 0..33. The names keep "1" and "2", then Range(4, 32) continues
        // from 4 to 35, so "3" is never used.
        Assert.Equal(34, slots.Count);
        Assert.Equal(Enumerable.Range(0, 34), slots.Select(s => s.SlotPositionInRack));
        Assert.Equal(["1", "2", .. Enumerable.Range(4, 32).Select(i => i.ToString())], slots.Select(s => s.Name));
    }
}
