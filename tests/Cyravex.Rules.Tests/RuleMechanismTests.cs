using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Xunit;

namespace Cyravex.Rules.Tests;

/// <summary>
/// The rule mechanism: base rules of 030, bound to a device type as the family rules bind them, run in the
/// rules engine of 047 as the program joins them: the solution graph and the product service as globals, the
/// device as fact, the GeneralInitial group first (CreateDeviceGraphRule turns each device into its device graph).
/// </summary>
public class RuleMechanismTests
{
    private const string DeviceType = "TestPlc";

    // As the family rules do it (e.g. S7_1200_G2 CpuInWrongSlotRule): allowed slots + article group, bound to a device type.
    public class CpuInWrongSlotRule : BaseModuleInWrongSlotRule
    {
        protected override IEnumerable<int> AllowedSlots() => [1];
        protected override string ArticleGroupOfModule() => "Cpu";
        public override bool When() => base.When() && IterateDevices(d => DeviceType == d.DeviceTypeId);
    }

    // As ET200_ECOPN NoArticleRule.
    public class NoArticleRule : BaseNoArticleRule
    {
        public override bool When() => base.When() && IterateDevices(d => DeviceType == d.DeviceTypeId);
    }

    [Fact]
    public void ConfigurationBreaksTheWrongSlotRuleAndPassesTheNoArticleRule()
    {
        // A device with one rack of four slots; the CPU sits in slot 3, where only slot 1 is allowed.
        var graph = SolutionFactory.CreateGraph();
        var device = SolutionFactory.CreateDevice("Station", DeviceType);
        graph.AddNode(device);
        var rack = SolutionFactory.CreateRack("RACK-1");
        device.Add(rack, graph, 0);
        var slots = Enumerable.Range(1, 4).Select(i => SolutionFactory.CreateSlot(i.ToString(), i)).ToList();
        slots.ForEach(slot => rack.Add(slot, slot.SlotPositionInRack, graph));
        slots[2].Add(SolutionFactory.CreateModule("CPU-1"), graph);

        var createDeviceGraph = new CreateDeviceGraphRule();
        var wrongSlot = new CpuInWrongSlotRule();
        var noArticle = new NoArticleRule();
        var engine = new RulesEngine();
        engine.AddGlobal(graph);
        engine.AddGlobal(ProductData.Create(("CPU-1", "Cpu")));
        var initial = Group("Cyravex.SelectionTool.Business.Rules.GeneralInitial", createDeviceGraph);
        var family = Group("Cyravex.SelectionTool.Business.Rules.Test", wrongSlot, noArticle);
        foreach (var group in new[] { initial, family })
        {
            foreach (var rule in group.Rules) engine.AddRule(rule);
            engine.AddGroup(group);
        }
        engine.Assert(device);

        engine.FireAllRules([initial], [family], []);

        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(wrongSlot, violation.Rule);
        Assert.Same(device, violation.Object);
        Assert.Equal("Error", violation.Rule.RuleType);
        Assert.Contains(noArticle, engine.FiredRules);
    }

    private static RulesGroup Group(string name, params IRule[] rules) => new(name, new NormalizedFunc<object>(o => true), rules);

    /// <summary>Product data: answers the article-group queries of the rules from what the test gives.</summary>
    public class ProductData : DispatchProxy
    {
        private (string Mlfb, string Group)[] _members;

        public static IProductService Create(params (string Mlfb, string Group)[] members)
        {
            var service = Create<IProductService, ProductData>();
            ((ProductData)(object)service)._members = members;
            return service;
        }

        protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
        {
            nameof(IProductService.IsMemberOfArticleGroup) => _members.Contains(((string)args[0], (string)args[1])),
            _ => throw new NotSupportedException(method.Name),
        };
    }
}
