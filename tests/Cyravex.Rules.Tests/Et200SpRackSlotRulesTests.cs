using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Rules.ET200_SP;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Xunit;

namespace Cyravex.Rules.Tests;

/// <summary>
/// ET 200SP rack/slot rules (src/ET200_SP) in the rules engine as the program runs them: the device graph made by the
/// GeneralInitial group, the auto rules of an earlier pass counted as passed (the engine gives every rule it holds
/// but does not fire a RulePassedFact), then the family's check rules.
/// </summary>
public class Et200SpRackSlotRulesTests
{
    [Fact]
    public void InterfaceModuleOutsideSlotOneBreaksModuleInWrongSlotAndPassesNoInterfaceModule()
    {
        // An ET 200SP station: one rack, the interface module in slot 2 (only slot 1 is allowed), a DI in slot 3.
        var graph = SolutionFactory.CreateGraph();
        var device = SolutionFactory.CreateDevice("Station", "ET200_SP");
        graph.AddNode(device);
        var rack = SolutionFactory.CreateRack("RACK-SP");
        device.Add(rack, graph, 0);
        var slots = Enumerable.Range(1, 4).Select(i => SolutionFactory.CreateSlot(i.ToString(), i)).ToList();
        slots.ForEach(slot => rack.Add(slot, slot.SlotPositionInRack, graph));
        slots[1].Add(SolutionFactory.CreateModule("IM-SP"), graph);
        slots[2].Add(SolutionFactory.CreateModule("DI-SP"), graph);

        var wrongSlot = new ModuleInWrongSlotRule();
        var noInterfaceModule = new NoInterfaceModuleRule();
        // A wrong slot retracts the device from the pass, so the rule that passes goes first.
        var engine = Run(graph, device, ProductData.Create(("IM-SP", "Interfacemodule"), ("DI-SP", "DigitalInput")), noInterfaceModule, wrongSlot);

        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(wrongSlot, violation.Rule);
        Assert.Same(device, violation.Object);
        Assert.Equal(["2"], violation.InvolvedObjects);
        Assert.Contains(noInterfaceModule, engine.FiredRules);
    }

    [Fact]
    public void ModulesWiderThanTheRackBreakRackWidthExceededAndPassModuleInWrongSlot()
    {
        // IM in slot 1, two DIs behind it: 2 x 15 mm + the built-in server module (5 mm) = 35 mm on a rack of 30 mm.
        var graph = SolutionFactory.CreateGraph();
        var device = SolutionFactory.CreateDevice("Station", "ET200_SP");
        graph.AddNode(device);
        var rack = SolutionFactory.CreateRack("RACK-SP");
        device.Add(rack, graph, 0);
        var slots = Enumerable.Range(1, 3).Select(i => SolutionFactory.CreateSlot(i.ToString(), i)).ToList();
        slots.ForEach(slot => rack.Add(slot, slot.SlotPositionInRack, graph));
        slots[0].Add(SolutionFactory.CreateModule("IM-SP"), graph);
        slots[1].Add(SolutionFactory.CreateModule("DI-SP"), graph);
        slots[2].Add(SolutionFactory.CreateModule("DI-SP"), graph);
        var productData = ProductData.Create(("IM-SP", "Interfacemodule"), ("DI-SP", "DigitalInput"));
        ((ProductData)(object)productData).Properties = new()
        {
            [("DI-SP", "Width")] = 0.015.As(Unit.Meter),
            [("6ES7193-6PA00-0AA0", "Width")] = 0.005.As(Unit.Meter),
            [("RACK-SP", "LengthUsable")] = 0.03.As(Unit.Meter),
        };

        var rackWidth = new RackWidthExceededRule();
        var wrongSlot = new ModuleInWrongSlotRule();
        var engine = Run(graph, device, productData, wrongSlot, rackWidth);

        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(rackWidth, violation.Rule);
        // The unnamed rack is named by its position; then its usable length and the width of the modules (m).
        Assert.Equal("Rack 1", violation.InvolvedObjects[0]);
        Assert.Equal(0.03, (double)violation.InvolvedObjects[1], 6);
        Assert.Equal(0.035, (double)violation.InvolvedObjects[2], 6);
        Assert.Contains(wrongSlot, engine.FiredRules);
    }

    /// <summary>
    /// One pass as the program runs it: globals (graph, product data, calculation services), the auto rules of an earlier
    /// pass held but not fired (the engine counts them as passed), GeneralInitial, then the family's rules.
    /// </summary>
    private static RulesEngine Run(ISolutionGraph graph, Device device, IProductService productData, params IRule[] rules)
    {
        var engine = new RulesEngine();
        engine.AddGlobal(graph);
        engine.AddGlobal(productData);
        engine.AddGlobal(new CalculationServiceLocator(null, null, null, null));
        engine.AddRule(new AllAutoRulesCompletedRule());
        engine.AddRule(new WrongCpuImForRedundancyRule());
        var initial = Group("Cyravex.SelectionTool.Business.Rules.GeneralInitial", new CreateDeviceGraphRule());
        var family = Group("Cyravex.SelectionTool.Business.Rules.ET200_SP", rules);
        foreach (var group in new[] { initial, family })
        {
            foreach (var rule in group.Rules) engine.AddRule(rule);
            engine.AddGroup(group);
        }
        engine.Assert(device);
        engine.FireAllRules([initial], [family], []);
        return engine;
    }

    private static RulesGroup Group(string name, params IRule[] rules) => new(name, new NormalizedFunc<object>(o => true), rules);

    /// <summary>Product data: answers the article-group queries of the rules from what the test gives.</summary>
    public class ProductData : DispatchProxy
    {
        private (string Mlfb, string Group)[] _members;

        public Dictionary<(string Mlfb, string Key), ValueWithUnit> Properties { get; set; } = new();

        public static IProductService Create(params (string Mlfb, string Group)[] members)
        {
            var service = Create<IProductService, ProductData>();
            ((ProductData)(object)service)._members = members;
            return service;
        }

        protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
        {
            nameof(IProductService.IsMemberOfArticleGroup) => _members.Contains(((string)args[0], (string)args[1])),
            nameof(IProductService.GetArticleGroupNames) => _members.Where(m => m.Mlfb == (string)args[0]).Select(m => m.Group).ToList(),
            nameof(IProductService.GetArticlePropertyValue) => Properties.GetValueOrDefault(((string)args[0], (string)args[1])) ?? ValueWithUnit.CreateNull(Unit.Meter),
            nameof(IProductService.GetDeviceFamily) => new DeviceFamily("IoSystems"),
            _ => throw new NotSupportedException(method.Name),
        };
    }
}
