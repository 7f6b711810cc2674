/*
 * Runs ET 200S and ET 200iSP rules one at a time against stations in a shared graph. The tests
 * check the violations raised, or the slots, accessories and addresses the rules leave behind.
 * Station takes ready-made Module objects and returns the rack as well, so tests can add
 * accessories or network interfaces to plugged modules and read back the rack's slots after a rule
 * changes them. Run wraps the rule in a family group and fires it after CreateDeviceGraphRule.
 * Tests pass the family's completion fact among the facts when the rule needs it.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.ET200_ISP;
using Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto;
using Cyravex.SelectionTool.Business.Rules.ET200S;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.Shared.Units;
using Xunit;
using ProductData = Cyravex.Rules.Tests.Et200SpRackSlotRulesTests.ProductData;
using ChangeSlotCountByImAutoRule = Cyravex.SelectionTool.Business.Rules.ET200S.Auto.ChangeSlotCountByImAutoRule;
using Et200SAutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.ET200S.Auto.AllAutoRulesCompletedRule;

namespace Cyravex.Rules.Tests;

/// <summary>
/// ET 200S and ET 200iSP rules (src/ET200S, src/ET200_ISP) run in the rules engine as the program runs them.
/// </summary>
public class Et200SRulesTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test starts with an empty graph.
    /// </summary>
    private readonly ISolutionGraph _graph = SolutionFactory.CreateGraph();

    /// <summary>A station with one rack of named slots 0..slotCount-1, holding the given modules by slot.</summary>
    private (Device Device, Rack Rack, List<Slot> Slots) Station(string deviceType, int slotCount, params (int Slot, Module Module)[] modules)
    {
        var device = SolutionFactory.CreateDevice("Station" + _graph.GetIdentifiables<Device>().Count(), deviceType);
        _graph.AddNode(device);
        var rack = SolutionFactory.CreateRack("RACK");
        device.Add(rack, _graph, 0);
        // Slot i is named i.ToString() at position i, so slots[k] is the slot at position k.
        var slots = Enumerable.Range(0, slotCount).Select(i => SolutionFactory.CreateSlot(i.ToString(), i)).ToList();
        slots.ForEach(slot => rack.Add(slot, slot.SlotPositionInRack, _graph));
        // Each tuple names a slot by position; a position at or beyond slotCount throws.
        foreach (var (slot, module) in modules) slots[slot].Add(module, _graph);
        return (device, rack, slots);
    }

    private RulesEngine Run(IProductService productData, string family, IRule rule, params object[] facts)
    {
        var engine = new RulesEngine();
        engine.AddGlobal(_graph);
        engine.AddGlobal(productData);
        var initial = new RulesGroup("Cyravex.SelectionTool.Business.Rules.GeneralInitial", new NormalizedFunc<object>(o => true), [new CreateDeviceGraphRule()]);
        var group = new RulesGroup("Cyravex.SelectionTool.Business.Rules." + family, new NormalizedFunc<object>(o => true), [rule]);
        foreach (var g in new[] { initial, group })
        {
            foreach (var r in g.Rules) engine.AddRule(r);
            engine.AddGroup(g);
        }
        engine.Assert(facts);
        engine.FireAllRules([initial], [group], []);
        return engine;
    }

    [Theory]
    [InlineData(typeof(ConnectionModulesNextToEachOtherRule), "PowermoduleConnectionPmx")]
    [InlineData(typeof(MoreThanOneBrakeControlPerMotorstarterRule), "BrakeControl")]
    [InlineData(typeof(MoreThanOneDistanceModulePerMotorstarterRule), "DistanceModule")]
    public void NeighbouringPairAfterAModuleFollowedByAGapIsReported(Type ruleType, string articleGroup)
    {
        // Slot 1 holds one module followed by the empty slot 2; slots 3 and 4 hold a neighbouring pair.
        var (device, _, _) = Station("ET200_S", 6, (1, SolutionFactory.CreateModule("M")), (3, SolutionFactory.CreateModule("M")), (4, SolutionFactory.CreateModule("M")));
        // The rule type comes from the InlineData case and needs a public parameterless
        // constructor for Activator.
        var rule = (IRule)Activator.CreateInstance(ruleType)!;

        // Article M gets the article group named in the case, so all three placed modules belong
        // to that group.
        var engine = Run(ProductData.Create(("M", articleGroup)), "ET200S", rule, device, new RulePassedFact<Et200SAutoRulesCompleted>());

        // One violation is expected on the device: the pair at slots 3 and 4, not the lone module
        // at slot 1 followed by the gap.
        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(device, violation.Object);
    }

    [Fact]
    public void MissingTerminalModuleIsReportedOnEveryStation()
    {
        // Two identical stations, each with only an M-less ElectronicModule "EM" in slot 1 and no
        // terminal module.
        var first = Station("ET200_S", 2, (1, SolutionFactory.CreateModule("EM"))).Device;
        var second = Station("ET200_S", 2, (1, SolutionFactory.CreateModule("EM"))).Device;

        var engine = Run(ProductData.Create(("EM", "ElectronicModule")), "ET200S", new TerminalmoduleMissingRule(), first, second, new RulePassedFact<Et200SAutoRulesCompleted>());

        // Sorting by device name puts Station0 before Station1, so the check does not depend on
        // the order the engine reports violations.
        Assert.Equal([first, second], engine.ConstraintViolations.Select(v => v.Object).OrderBy(d => ((Device)d).Name));
    }

    [Fact]
    public void SlotsAddedBehindTheInterfaceModuleContinueTheSlotNumbers()
    {
        // Interface module in slot "0" with room for 6 modules, but only slots "1".."4" behind it.
        var (device, rack, _) = Station("ET200_S", 5, (0, SolutionFactory.CreateModule("IM")));
        // The cast to ProductData gives the IM a MaxModuleCount of 6.
        var productData = ProductData.Create(("IM", "Interfacemodule"));
        ((ProductData)(object)productData).Properties[("IM", "MaxModuleCount")] = ValueWithUnit.Create(6);

        // The rule runs in the ET200S.Auto group, and no completion fact is asserted.
        Run(productData, "ET200S.Auto", new ChangeSlotCountByImAutoRule(), device);

        // One IM slot plus 6 module slots makes 7. Slots 0..4 stay, and 5 and 6 are added with
        // names that continue the numbering.
        Assert.Equal(["0", "1", "2", "3", "4", "5", "6"], rack.GetSlots(_graph).OrderBy(s => s.SlotPositionInRack).Select(s => s.Name));
    }

    [Fact]
    public void RedundantInterfaceModulesWithDifferentAddressesAreReported()
    {
        // One redundant ET 200iSP station: two interface modules, each with a PROFIBUS interface, addresses 3 and 4.
        var (device, _, slots) = Station("ET200_ISP", 2, (0, SolutionFactory.CreateModule("IM")), (1, SolutionFactory.CreateModule("IM")));
        device.SetProperty("RedundantInterfacemodule", bool.TrueString);
        // Each plugged IM gets its own DP interface. Indexes 0 and 1 give addresses 3 and 4.
        // PluggedModule is called on every slot, and both slots hold a module here.
        var interfaces = slots.Select((slot, i) =>
        {
            var networkInterface = SolutionFactory.CreateNetworkInterface("DP", "Profibus", 0);
            networkInterface.Address = (i + 3).ToString();
            slot.PluggedModule(_graph).Add(networkInterface, _graph);
            return networkInterface;
        }).ToList();
        // The network is added as a graph node and asserted as a fact along with both interfaces.
        var network = SolutionFactory.CreateNetwork("Profibus");
        _graph.AddNode(network);

        var engine = Run(ProductData.Create(("IM", "Interfacemodule")), "ET200_ISP", new DifferentAddressRedundantImRule(), network, interfaces[0], interfaces[1]);

        // The single violation is expected on the network, not on an interface or the device.
        Assert.Same(network, Assert.Single(engine.ConstraintViolations).Object);
    }

    [Fact]
    public void TerminalModulesOfAStationStartingWithTheInterfaceModuleAreKept()
    {
        // IM with its terminal module (spring), EM with the IM's pseudo, EM with the real spring terminal module, EM with its pseudo.
        var (device, _, slots) = Station("ET200_ISP", 5, (0, SolutionFactory.CreateModule("IM")), (1, SolutionFactory.CreateModule("EM")), (2, SolutionFactory.CreateModule("EM")), (3, SolutionFactory.CreateModule("EM")));
        // Accessory i goes onto the module in slot i, so the IM and the three EMs each get one,
        // and slot 4 stays empty.
        var accessories = new[] { "6ES7193-7AA10-0AA0", "TST_0000037-ET-200-ISP", "6ES7193-7CA11-0AA0", "TST_0000040-ET-200-ISP" }
            .Select((mlfb, i) =>
            {
                var accessory = SolutionFactory.CreateAccessory(mlfb);
                slots[i].PluggedModule(_graph).Add(accessory, _graph);
                return accessory;
            }).ToList();
        // One article may be listed under several groups. The two TST articles are both
        // Terminalmodule and PseudoArticle, while the other two are only Terminalmodule.
        var productData = ProductData.Create(("IM", "Interfacemodule"), ("EM", "ElectronicModule"),
            ("6ES7193-7AA10-0AA0", "Terminalmodule"), ("6ES7193-7CA11-0AA0", "Terminalmodule"),
            ("TST_0000037-ET-200-ISP", "Terminalmodule"), ("TST_0000037-ET-200-ISP", "PseudoArticle"),
            ("TST_0000040-ET-200-ISP", "Terminalmodule"), ("TST_0000040-ET-200-ISP", "PseudoArticle"));

        // Asserting the InterfaceModuleAccessoriesAutoRule fact lets the adapt rule run as though
        // the IM accessories were already handled.
        Run(productData, "ET200_ISP.Auto", new AdaptTerminalModulesAutoRule(), device, new RulePassedFact<InterfaceModuleAccessoriesAutoRule>());

        // For this arrangement every accessory must still exist in the graph afterwards.
        Assert.All(accessories, accessory => Assert.True(_graph.Exists(accessory)));
    }

}
