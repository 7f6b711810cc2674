/*
 * Runs single ET 200SP, ET 200MP, ET 200pro and extension-unit rules against stations in a shared
 * graph. The tests then check violations, corrections, slot names or whether a gate rule fired.
 * Station returns the device together with its slot list, indexed by position, so tests can read
 * slot names back after a rule runs. Run wraps the one rule in a family group named from the
 * family suffix and fires it after CreateDeviceGraphRule. Product data comes from
 * Et200SpRackSlotRulesTests.ProductData; tests fill its article groups, and sometimes its
 * Properties, before calling Run.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.ET200_SP;
using Cyravex.SelectionTool.Business.Rules.Et200Mp;
using Cyravex.SelectionTool.Business.Rules.Et200Pro;
using Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto;
using Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.Shared.Units;
using Xunit;
using ProductData = Cyravex.Rules.Tests.Et200SpRackSlotRulesTests.ProductData;
using Et200SpAutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.AllAutoRulesCompletedRule;
using Et200MpAutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.AllAutoRulesCompletedRule;
using Et200ProAutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto.AllAutoRulesCompletedRule;
using ExtensionUnitAutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto.AllAutoRulesCompletedRule;

namespace Cyravex.Rules.Tests;

/// <summary>
/// ET 200SP, ET 200MP, ET 200pro and extension unit rules (src/ET200_SP, src/Et200Mp, src/Et200Pro, src/ExtensionUnit) run in the rules engine
/// as the program runs them.
/// </summary>
public class Et200ProRulesTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own graph.
    /// </summary>
    private readonly ISolutionGraph _graph = SolutionFactory.CreateGraph();

    /// <summary>A station with one rack of named slots 0..slotCount-1, holding modules of the given article numbers.</summary>
    private (Device Device, List<Slot> Slots) Station(string deviceType, int slotCount, params (int Slot, string Mlfb)[] modules)
    {
        // Counting the existing devices gives Station0, Station1 and so on, in order of creation.
        var device = SolutionFactory.CreateDevice("Station" + _graph.GetIdentifiables<Device>().Count(), deviceType);
        _graph.AddNode(device);
        var rack = SolutionFactory.CreateRack("RACK");
        device.Add(rack, _graph, 0);
        // Slot i gets name i.ToString() and position i, so slots[k] is the slot at position k. A
        // module tuple whose slot is at or beyond slotCount throws on the list index.
        var slots = Enumerable.Range(0, slotCount).Select(i => SolutionFactory.CreateSlot(i.ToString(), i)).ToList();
        slots.ForEach(slot => rack.Add(slot, slot.SlotPositionInRack, _graph));
        foreach (var (slot, mlfb) in modules) slots[slot].Add(SolutionFactory.CreateModule(mlfb), _graph);
        return (device, slots);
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

    [Fact]
    public void HighSpeedImWarnsWhenALaterModuleExceedsTheAddressSpace()
    {
        // High-speed IM, then a module within the 32-byte limit, then one beyond it.
        var device = Station("ET200_SP", 4, (1, "IM-HS"), (2, "SMALL"), (3, "BIG")).Device;
        // The IM article gets group ImHighSpeed. The next two lines cast the service through
        // object to reach Properties and set AdressSpace to 16 bytes for SMALL and 64 bytes for
        // BIG, so only BIG goes past the limit.
        var productData = ProductData.Create(("IM-HS", "ImHighSpeed"));
        ((ProductData)(object)productData).Properties[("SMALL", "AdressSpace")] = ValueWithUnit.Create(16, Unit.Byte);
        ((ProductData)(object)productData).Properties[("BIG", "AdressSpace")] = ValueWithUnit.Create(64, Unit.Byte);

        // The ET 200SP completion fact lets the rule run. The single violation is expected on the
        // device, not on the BIG module.
        var engine = Run(productData, "ET200_SP", new HighSpeedImMaxAddressSpacePerModulehRule(), device, new RulePassedFact<Et200SpAutoRulesCompleted>());

        Assert.Same(device, Assert.Single(engine.ConstraintViolations).Object);
    }

    [Fact]
    public void GapCorrectionAddsTheCoversOfItsOwnStation()
    {
        // Active backplane bus: the first station has one empty slot between modules, the second three; no covers.
        var (first, _) = Station("ET200_MP", 7, (2, "SM"), (4, "SM"));
        // The first station has modules at 2 and 4, leaving slot 3 empty. The second has modules
        // at 2 and 6, leaving slots 3, 4 and 5 empty. Each station yields one violation.
        var (second, _) = Station("ET200_MP", 7, (2, "SM"), (6, "SM"));
        first.SetProperty("ActiveBackplaneBus", bool.TrueString);
        second.SetProperty("ActiveBackplaneBus", bool.TrueString);
        var rule = new ActiveBackplaneNoGapBetweenModulesRule();

        // Only one article is given the group SlotCover in the product data.
        var engine = Run(ProductData.Create(("6ES7590-0CA00-0AA0", "SlotCover")), "Et200Mp", rule, first, second, new RulePassedFact<Et200MpAutoRulesCompleted>());
        Assert.Equal(2, engine.ConstraintViolations.Count());
        // Correct is called only on the first station's violation and must return true.
        Assert.True(rule.Correct(engine.ConstraintViolations.Single(v => v.Object == first)));

        // Exactly one accessory is expected on the first station, one for its single gap. So the
        // covers for the second station's three gaps must not land on it.
        Assert.Single(first.GetArticlesAll<Accessory>(_graph));
    }

    [Fact]
    public void FourDisconnectionModulesAfterALaterRepairSwitchAreReported()
    {
        // FRSM with one DEM and a gap behind it, then a second FRSM followed by four DEMs.
        var device = Station("ET200_PRO", 10, (1, "FRSM"), (2, "DEM"), (4, "FRSM"), (5, "DEM"), (6, "DEM"), (7, "DEM"), (8, "DEM")).Device;
        // FRSM gets group RepairSwitchSaftyLocal and DEM gets DisconnectionModule. The first FRSM
        // is followed by one DEM, and the second by four.
        var productData = ProductData.Create(("FRSM", "RepairSwitchSaftyLocal"), ("DEM", "DisconnectionModule"));

        // One violation is expected, raised on the device and not on a module.
        var engine = Run(productData, "Et200Pro", new Max3AsmAfterFrsmRule(), device, new RulePassedFact<Et200ProAutoRulesCompleted>());

        Assert.Same(device, Assert.Single(engine.ConstraintViolations).Object);
    }

    [Fact]
    public void StationWithoutCpuOrImKeepsItsSlotNamesAfterAStationWithCpu()
    {
        // The CPU station has a CPU at slot 1. The plain station holds only DI at slot 3, with
        // neither a CPU nor an IM.
        var (cpuStation, withCpu) = Station("ET200_PRO", 6, (1, "CPU"));
        var (plainStation, plain) = Station("ET200_PRO", 6, (3, "DI"));

        // No completion fact is asserted, since the rule runs inside the Et200Pro.Auto group
        // itself.
        Run(ProductData.Create(("CPU", "Cpu")), "Et200Pro.Auto", new ImWithCpuChSlotNamesAutoRule(), cpuStation, plainStation);

        // Behind the CPU, slot names after "0" become two digits, so "1" turns into "01". The
        // plain station keeps the names Station gave it, even though it comes second.
        Assert.Equal(["0", "01", "02", "03", "04", "05"], withCpu.Select(s => s.Name));
        Assert.Equal(["0", "1", "2", "3", "4", "5"], plain.Select(s => s.Name));
    }

    [Fact]
    public void ExtensionUnitGateFiresOnceAllAutoRulesAreDone()
    {
        var gate = new ExtensionUnitAutoRulesCompleted();

        // No device is asserted. The RulePassedFacts of all four extension-unit auto rules are
        // asserted directly, and that alone is expected to make the gate fire.
        var engine = Run(ProductData.Create(), "ExtensionUnit.Auto", gate,
            new RulePassedFact<RfidReaderSelectedAutoRule>(), new RulePassedFact<SetKp12ModuleAutoRule>(),
            new RulePassedFact<ClearLabelTextPropertyAutoRule>(), new RulePassedFact<SetDefaultPropertiesAutoRule>());

        Assert.Contains(gate, engine.FiredRules);
    }
}
