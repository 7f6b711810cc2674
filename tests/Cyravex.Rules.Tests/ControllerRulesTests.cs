/*
 * Runs controller-family rules against stations that each carry a rack of three slots, filled from
 * the left with the article numbers passed in. Run marks only the Cpu article as group "Cpu" in
 * the product data. It then adds the rules and groups in order, asserts the devices together with
 * the family's completion fact, and fires the initial group before the family group. Each test
 * checks which rule raised the single violation, on which device, and with which rule type.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.SelectionTool.Business.Rules.S7_LOGO8;
using Xunit;
using Logo8AutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto.AllAutoRulesCompletedRule;
using S7300AutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.S7_300.Auto.AllAutoRulesCompletedRule;
using S7300NoCpuRule = Cyravex.SelectionTool.Business.Rules.S7_300.NoCpuRule;

namespace Cyravex.Rules.Tests;

/// <summary>
/// Controller rules: stations (a rack with three slots) whose CPU count breaks one rule of the family and passes
/// another. The device graphs come from GeneralInitial's CreateDeviceGraphRule, then the family group runs, as the
/// rules engine groups them; the family's rules wait for the fact its AllAutoRulesCompletedRule inserts once the
/// auto rules have run, which the test asserts.
/// </summary>
public class ControllerRulesTests
{
    /// <summary>
    /// Only Cpu is listed in the product data, as group Cpu; SignalModule is not listed, so it
    /// fills a slot without counting as a CPU.
    /// </summary>
    private const string Cpu = "6ES7-CPU", SignalModule = "6ES7-SM";

    private readonly ISolutionGraph _graph = SolutionFactory.CreateGraph();

    private Device Station(string name, string deviceType, params string[] modules)
    {
        var device = SolutionFactory.CreateDevice(name, deviceType);
        _graph.AddNode(device);
        var rack = SolutionFactory.CreateRack("RAIL-" + name);
        device.Add(rack, _graph, 0);
        // Slots 1..3 take names and positions equal to i. Slots beyond the module count stay
        // empty, so one module leaves slots 2 and 3 free. A fourth or later module is never
        // plugged.
        for (var i = 1; i <= 3; i++)
        {
            var slot = SolutionFactory.CreateSlot(i.ToString(), i);
            rack.Add(slot, i, _graph);
            if (i <= modules.Length) slot.Add(SolutionFactory.CreateModule(modules[i - 1]), _graph);
        }
        return device;
    }

    private RulesEngine Run(string familyNamespace, object autoRulesCompleted, IRule[] rules, params Device[] devices)
    {
        var createDeviceGraph = new CreateDeviceGraphRule();
        var engine = new RulesEngine();
        engine.AddGlobal(_graph);
        engine.AddGlobal(RuleMechanismTests.ProductData.Create((Cpu, "Cpu")));
        var initial = new RulesGroup("Cyravex.SelectionTool.Business.Rules.GeneralInitial", new NormalizedFunc<object>(o => true), [createDeviceGraph]);
        var family = new RulesGroup(familyNamespace, new NormalizedFunc<object>(o => true), rules);
        engine.AddRule(createDeviceGraph);
        engine.AddGroup(initial);
        foreach (var rule in rules) engine.AddRule(rule);
        engine.AddGroup(family);
        // The auto stage's completion fact is asserted together with the devices, so the family
        // rules can run without the auto rules in the group.
        engine.Assert([.. devices, autoRulesCompleted]);
        engine.FireAllRules([initial], [family], []);
        return engine;
    }

    [Fact]
    public void Logo8TwoLogicModulesBreakMaxOneLogicModuleAndOneLogicModulePasses()
    {
        var twin = Station("Twin", "LOGO8", Cpu, Cpu);
        var single = Station("Single", "LOGO8", Cpu);
        var maxOneLogicModule = new MaxOneLogicModuleRule();
        var noLogicModule = new NoLogicModuleRule();

        // Twin holds two CPU-group modules and Single holds one. Only Twin should break
        // MaxOneLogicModuleRule. NoLogicModuleRule must fire without adding a violation, since
        // both stations have a logic module.
        var engine = Run("Cyravex.SelectionTool.Business.Rules.S7_LOGO8", new RulePassedFact<Logo8AutoRulesCompleted>(), [maxOneLogicModule, noLogicModule], twin, single);

        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(maxOneLogicModule, violation.Rule);
        Assert.Same(twin, violation.Object);
        Assert.Equal("Error", violation.Rule.RuleType);
        Assert.Contains(noLogicModule, engine.FiredRules);
    }

    [Fact]
    public void S7300StationWithoutCpuBreaksNoCpu()
    {
        // Io holds only a signal module, while Plc also has a CPU. Only Io should be reported, and
        // the rule's type is expected to be Warning rather than Error.
        var withoutCpu = Station("Io", "S7_300", SignalModule);
        var withCpu = Station("Plc", "S7_300", Cpu, SignalModule);
        var noCpu = new S7300NoCpuRule();

        var engine = Run("Cyravex.SelectionTool.Business.Rules.S7_300", new RulePassedFact<S7300AutoRulesCompleted>(), [noCpu], withoutCpu, withCpu);

        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(noCpu, violation.Rule);
        Assert.Same(withoutCpu, violation.Object);
        Assert.Equal("Warning", violation.Rule.RuleType);
    }
}
