using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Et200Mp;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Xunit;
using Et200MpAutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto.AllAutoRulesCompletedRule;

namespace Cyravex.Rules.Tests;

/// <summary>
/// ET 200MP rack/power-supply rules: four power supply modules in a rack break "max three power supplies" (a third
/// one is allowed only with the system power supply slot 0 in use); a rack with three, one of them in slot 0, passes;
/// both stations pass "max one interface module".
/// </summary>
public class Et200MpRulesTests
{
    private const string Ps = "6ES7505-0RA00-0AB0", Im = "6ES7155-5AA00-0AB0";

    [Fact]
    public void FourPowerSuppliesBreakMaxThreeAndOneInterfaceModulePasses()
    {
        var graph = SolutionFactory.CreateGraph();
        Device Station(string name, params int[] powerSupplySlots)
        {
            var device = SolutionFactory.CreateDevice(name, "ET200_MP");
            graph.AddNode(device);
            var rack = SolutionFactory.CreateRack("RACK-" + name);
            device.Add(rack, graph, 0);
            for (var i = 0; i <= 5; i++)
            {
                var slot = SolutionFactory.CreateSlot(i.ToString(), i);
                rack.Add(slot, i, graph);
                if (i == 1) slot.Add(SolutionFactory.CreateModule(Im), graph);
                else if (powerSupplySlots.Contains(i)) slot.Add(SolutionFactory.CreateModule(Ps), graph);
            }
            return device;
        }
        var full = Station("Full", 0, 2, 3, 4);
        var fitting = Station("Fitting", 0, 2, 3);

        var createDeviceGraph = new CreateDeviceGraphRule();
        var maxThreePowerSupplies = new MaxThreePowerSupplyModuleRule();
        var maxOneInterfaceModule = new MaxOneInterfaceModuleRule();
        var engine = new RulesEngine();
        engine.AddGlobal(graph);
        engine.AddGlobal(RuleMechanismTests.ProductData.Create((Ps, "PowerSupply"), (Im, "Interfacemodule")));
        var initial = new RulesGroup("Cyravex.SelectionTool.Business.Rules.GeneralInitial", new NormalizedFunc<object>(o => true), [createDeviceGraph]);
        var family = new RulesGroup("Cyravex.SelectionTool.Business.Rules.Et200Mp", new NormalizedFunc<object>(o => true), [maxThreePowerSupplies, maxOneInterfaceModule]);
        engine.AddRule(createDeviceGraph);
        engine.AddGroup(initial);
        engine.AddRule(maxThreePowerSupplies);
        engine.AddRule(maxOneInterfaceModule);
        engine.AddGroup(family);
        // What the ET 200MP AllAutoRulesCompletedRule inserts once the auto rules have run: the family's rules wait for it.
        engine.Assert(full, fitting, new RulePassedFact<Et200MpAutoRulesCompleted>());

        engine.FireAllRules([initial], [family], []);

        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(maxThreePowerSupplies, violation.Rule);
        Assert.Same(full, violation.Object);
        Assert.Equal("Error", violation.Rule.RuleType);
        Assert.Contains(maxOneInterfaceModule, engine.FiredRules);
    }
}
