/*
 * Builds small stations in a shared solution graph and runs the chosen rules through a
 * RulesEngine. The engine has two groups: a GeneralInitial group that holds only
 * CreateDeviceGraphRule, and one family group. The tests then check fired rules, constraint
 * violations or the order list. Station adds a device, one rack, and one slot per module. Run
 * registers the graph and the product data as globals, adds each group's rules before the group
 * itself, asserts the given facts, and fires the initial group before the family group. Stations
 * must be built before Run, because Run asserts only the facts it is handed.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.DALRILIN_3RB2;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.SelectionTool.Business.Rules.S71500.Auto;
using Xunit;
using ProductData = Cyravex.Rules.Tests.Et200SpRackSlotRulesTests.ProductData;
using CompactRtuCreateArticle = Cyravex.SelectionTool.Business.Rules.CompactRtu.Auto.CreateArticleAutoRule;
using CompactRtuAutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.CompactRtu.Auto.AllAutoRulesCompletedRule;

namespace Cyravex.Rules.Tests;

/// <summary>
/// Base, CompactRtu and DALRILIN 3RB2 rules of 030 run in the rules engine as the program runs them.
/// </summary>
public class AutoRuleTests
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so every test starts from an empty
    /// graph.
    /// </summary>
    private readonly ISolutionGraph _graph = SolutionFactory.CreateGraph();

    private Device Station(string deviceType, params (string Slot, string Module)[] modules)
    {
        // The name counts the devices already in the graph, so stations come out as Station0,
        // Station1 and so on, unique within one test.
        var device = SolutionFactory.CreateDevice("Station" + _graph.GetIdentifiables<Device>().Count(), deviceType);
        _graph.AddNode(device);
        var rack = SolutionFactory.CreateRack("RACK");
        device.Add(rack, _graph, 0);
        for (var i = 0; i < modules.Length; i++)
        {
            // The slot name comes from the caller, while the position is the module's index in the
            // argument list, so ("GG", ...) given alone lands at position 0.
            var slot = SolutionFactory.CreateSlot(modules[i].Slot, i);
            rack.Add(slot, i, _graph);
            slot.Add(SolutionFactory.CreateModule(modules[i].Module), _graph);
        }
        return device;
    }

    /// <summary>
    /// The family namespace is the common rules prefix plus the family argument, so
    /// "CompactRtu.Auto" gives ...Rules.CompactRtu.Auto. Both groups accept every object.
    /// </summary>
    private RulesEngine Run(IProductService productData, string family, IRule[] rules, params object[] facts)
    {
        var engine = new RulesEngine();
        engine.AddGlobal(_graph);
        engine.AddGlobal(productData);
        var initial = new RulesGroup("Cyravex.SelectionTool.Business.Rules.GeneralInitial", new NormalizedFunc<object>(o => true), [new CreateDeviceGraphRule()]);
        var group = new RulesGroup("Cyravex.SelectionTool.Business.Rules." + family, new NormalizedFunc<object>(o => true), rules);
        foreach (var g in new[] { initial, group })
        {
            foreach (var r in g.Rules) engine.AddRule(r);
            engine.AddGroup(g);
        }
        engine.Assert(facts);
        // The initial group goes in the first list and the family group in the second, so
        // CreateDeviceGraphRule runs first. The third list is left empty.
        engine.FireAllRules([initial], [group], []);
        return engine;
    }

    [Fact]
    public void CompactRtuArticleCreationCompletesTheAutoStage()
    {
        var device = Station("CompactRtu");
        var completed = new CompactRtuAutoRulesCompleted();

        var engine = Run(ProductData.Create(), "CompactRtu.Auto", [new CompactRtuCreateArticle(), completed], device);

        // Only the device is asserted; the test expects the completion rule to have fired after
        // article creation.
        Assert.Contains(completed, engine.FiredRules);
    }

    [Fact]
    public void Dalrilin3Rb2ModuleOutsideSlotGgIsReportedAndModuleInGgPasses()
    {
        var right = Station("DALRILIN_3RB2", ("GG", "3RB2-M"));
        var wrong = Station("DALRILIN_3RB2", ("IM", "3RB2-M"));
        var rule = new ModuleInWrongSlotRule();

        var engine = Run(ProductData.Create(), "DALRILIN_3RB2", [rule], right, wrong);

        // Exactly one violation is expected, on the station whose 3RB2-M sits in slot IM, with
        // that slot name as its only involved object. The GG station adds nothing.
        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(wrong, violation.Object);
        Assert.Equal(["IM"], violation.InvolvedObjects);
    }

    [Fact]
    public void HighAvailabilityAddsTheSecondActiveBackplaneRackBesideAnExistingOne()
    {
        const string rackMlfb = "6ES7590-0BD00-0AA0";
        var device = Station("S7_1500");
        device.SetProperty("ActiveBackplaneBus", bool.TrueString);
        device.SetProperty("HighAvailabilityAndRedundancy", bool.TrueString);
        // One rack accessory is already on the order list, and both properties are True, so the
        // rule is expected to add a second one, making the count 2.
        device.Add(new Accessory(rackMlfb) { IsOrder = true }, _graph);

        Run(ProductData.Create(), "S71500.Auto", [new AddActiveBackplaneRackInOrderListRule()], device);

        Assert.Equal(2, device.GetArticlesAllWithOrderOnly<Accessory>(_graph).Count(a => a.Mlfb == rackMlfb));
    }
}
