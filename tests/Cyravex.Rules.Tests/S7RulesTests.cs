/*
 * Runs single rules of the S7-400, LOGO 8 and WLAN distance calculator families through a
 * RulesEngine. The graph and product service are registered as globals, CreateDeviceGraphRule sits
 * in an initial group and the family's rules in a second group, and FireAllRules receives the
 * initial group ahead of the family group. Stations are built on one graph per test with modules
 * in slots counted from 0, and facts such as a RulePassedFact for the family's
 * AllAutoRulesCompletedRule are asserted next to the devices. The last test bypasses the engine
 * and calls RuleFactory directly with the fakes from RulesPrototypeTests.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype;
using Cyravex.SelectionTool.Business.Rules.S7_400;
using Cyravex.SelectionTool.Business.Rules.S7_LOGO8;
using Cyravex.SelectionTool.Business.Rules.WlanDistanceCalculator.Auto;
using Cyravex.Shared.FeatureFlag;
using Xunit;
using Fake = Cyravex.Rules.Tests.RulesPrototypeTests;
using Logo8AutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto.AllAutoRulesCompletedRule;
using S7400AutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.S7_400.Auto.AllAutoRulesCompletedRule;

namespace Cyravex.Rules.Tests;

/// <summary>Rules of 030 run as the rules engine runs them: GeneralInitial first, then the family group.</summary>
public class S7RulesTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so stations from different tests never share
    /// this graph.
    /// </summary>
    private readonly ISolutionGraph _graph = SolutionFactory.CreateGraph();

    /// <summary>A device with one rack whose slots 0, 1, ... hold the given modules (null: empty slot).</summary>
    private Device Station(string name, string deviceType, string rackMlfb, params string[] modules)
    {
        // Unlike AddDevice in RulesPrototypeTests, the device belongs to no project and is added
        // to the graph as a bare node.
        var device = SolutionFactory.CreateDevice(name, deviceType);
        _graph.AddNode(device);
        var rack = SolutionFactory.CreateRack(rackMlfb);
        // Every rack built here is of type Central.
        rack.RackType = "Central";
        device.Add(rack, _graph, 0);
        for (var i = 0; i < modules.Length; i++)
        {
            // Slot name and position are both i, so modules (null, "CPU") leave slot 0 empty and
            // put the CPU in slot 1.
            var slot = SolutionFactory.CreateSlot(i.ToString(), i);
            rack.Add(slot, i, _graph);
            if (modules[i] != null) slot.Add(SolutionFactory.CreateModule(modules[i]), _graph);
        }
        return device;
    }

    /// <summary>
    /// Returns the engine so the test can read its ConstraintViolations; the facts are the stations
    /// plus any extra facts the family's rules use.
    /// </summary>
    private RulesEngine Run(string familyNamespace, IProductService productService, IRule[] rules, params object[] facts)
    {
        var createDeviceGraph = new CreateDeviceGraphRule();
        var engine = new RulesEngine();
        engine.AddGlobal(_graph);
        engine.AddGlobal(productService);
        // Both groups accept every object through a predicate that always returns true, and each
        // is named after its rules' namespace.
        var initial = new RulesGroup("Cyravex.SelectionTool.Business.Rules.GeneralInitial", new NormalizedFunc<object>(o => true), [createDeviceGraph]);
        var family = new RulesGroup(familyNamespace, new NormalizedFunc<object>(o => true), rules);
        // Each rule is added to the engine on its own and also listed in its group.
        engine.AddRule(createDeviceGraph);
        engine.AddGroup(initial);
        foreach (var rule in rules) engine.AddRule(rule);
        engine.AddGroup(family);
        engine.Assert(facts);
        engine.FireAllRules([initial], [family], []);
        return engine;
    }

    [Fact]
    public void Logo8WithOneGapPassesAndWithTwoGapsBreaksMaxOneGap()
    {
        // OneGap has empty slots 0 and 2; TwoGaps has empty slots 0, 2 and 4, and only TwoGaps may
        // yield a violation.
        var oneGap = Station("OneGap", "LOGO8", "RAIL", null, "CPU", null, "DM");
        var twoGaps = Station("TwoGaps", "LOGO8", "RAIL", null, "CPU", null, "DM", null, "DM");
        var maxOneGap = new MaxOneGapRule();

        var engine = Run("Cyravex.SelectionTool.Business.Rules.S7_LOGO8", RuleMechanismTests.ProductData.Create(), [maxOneGap],
            oneGap, twoGaps, new RulePassedFact<Logo8AutoRulesCompleted>());

        // Exactly one violation in total, and its Parent is the TwoGaps station.
        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(twoGaps, violation.Parent);
    }

    [Fact]
    public void S7400Ur2hWithOneSingleSupplyPassesRedundancyAndWithThreeCpusBreaksMaxOneCpuPerRack()
    {
        const string Ur2h = "UR2H", Ps = "PS", RedundantPs = "PS-R", Cpu = "CPU";
        // One plain supply in the first half, two redundant ones in the second half (from slot 9 on).
        var split = Station("Split", "S7_400", Ur2h, Ps, null, null, null, null, null, null, null, null, RedundantPs, RedundantPs);
        var triple = Station("Triple", "S7_400", Ur2h, Cpu, Cpu, Cpu);
        // Only the triple station gets the HighlyAvailable flag, set to "True".
        triple.SetProperty("HighlyAvailable.Cpu.S7_400H", bool.TrueString, true);
        var redundantPowerSupply = new RedundantPowerSupplyRule();
        var maxOneCpuPerRack = new HighMaxOneCpuPerRackRule();
        // The pairs map part numbers to article groups; PS-R is given two groups, PowerSupply and
        // Redundant.
        var productData = RuleMechanismTests.ProductData.Create((Ur2h, "RackUr2h"), (Ps, "PowerSupply"), (RedundantPs, "PowerSupply"),
            (RedundantPs, "Redundant"), (Cpu, "Cpu"));

        var engine = Run("Cyravex.SelectionTool.Business.Rules.S7_400", productData, [redundantPowerSupply, maxOneCpuPerRack],
            split, triple, new RulePassedFact<S7400AutoRulesCompleted>());

        // The single violation must come from HighMaxOneCpuPerRackRule on Triple, so Split raises
        // nothing under either rule.
        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(maxOneCpuPerRack, violation.Rule);
        Assert.Same(triple, violation.Object);
    }

    [Fact]
    public void OldWlanSettingsAreRemovedFromTheCalculatorWithTheSelectionExtensionEvenWhenAnotherComesFirst()
    {
        // Plain has no selection extension; Extended has one and holds the old settings, an
        // accessory with WlanParticipant 1 and a Country property.
        var plain = SolutionFactory.CreateDevice("Plain", "IWLAN_DistanceCalculator");
        _graph.AddNode(plain);
        var extended = SolutionFactory.CreateDevice("Extended", "IWLAN_DistanceCalculator");
        _graph.AddNode(extended);
        _graph.GetOrCreateSelectionExtension(extended);
        var oldMaster = SolutionFactory.CreateAccessory("IWLAN-MASTER");
        oldMaster.SetProperty("WlanParticipant", "1", true);
        extended.Add(oldMaster, _graph);
        extended.SetProperty("Country", "DE", true);

        // Only the two calculators are asserted as facts; no RulePassedFact is needed here.
        Run("Cyravex.SelectionTool.Business.Rules.WlanDistanceCalculator", RuleMechanismTests.ProductData.Create(),
            [new RemoveOldWlanDistanceCalculationAutoRule()], plain, extended);

        // After the run, both the accessory and the Country property of Extended are gone.
        Assert.Empty(_graph.GetAccessories(extended));
        Assert.Null(extended.GetProperty("Country"));
    }

    [Fact]
    public void RuleFactoryReportsAnIclModuleOnALogoDeviceOnce()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        // This device sits in a project of a graph with a solution, because RuleFactory.Rules is
        // built from such a graph here.
        var device = graph.CreateDevice(graph.GetProjects(graph.GetSolution()).First(), "Logo", "LOGO8");
        var rack = SolutionFactory.CreateRack("RAIL");
        device.Add(rack, graph, 0);
        var slot = SolutionFactory.CreateSlot("1", 1);
        rack.Add(slot, 1, graph);
        slot.Add(SolutionFactory.CreateModule("ICL-1"), graph);
        // Only ICL-1 is in the LogoIcl group; every other service question gets the fake's default
        // answer.
        var factory = new RuleFactory(Fake.Fake<IProductService>.Create(("ICL-1", "LogoIcl")), Fake.Fake<ICalculationServiceLocator>.Create(),
            Fake.Fake<IFeatureService>.Create(), Fake.Fake<IDeviceFactoryService>.Create(), Fake.Fake<IUniqueEquipmentIdentifierService>.Create());

        var results = factory.Rules(graph).SelectMany(rule => rule.Execute());

        // The result type is matched by name, and across all rules exactly one such result must
        // appear.
        Assert.Single(results, result => result.GetType().Name == "IclModulePluggedResult");
    }
}
