using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.SelectionTool.Business.Rules.ScalanceXM400;
using Cyravex.Shared.Units;
using Xunit;
using Xm400AutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto.AllAutoRulesCompletedRule;

namespace Cyravex.Rules.Tests;

/// <summary>
/// Scalance switch module/rack rules (SCALANCE XM-400): five LH modules in the XM408-8C central rack break
/// "too many LH modules" (four allowed); the same station's two port extenders (a third extension rack is a power
/// supply and doesn't count) stay within the central rack's MaxExtensionRacks of 2 and pass.
/// </summary>
public class ScalanceSwitchRulesTests
{
    private const string Central = "6GK5408-8GS00-2AM2", Lh = "6GK5992-1AN00-8AA0", Sfp = "6GK5991-1AD00-8AA0";
    private const string PortExtender = "6GK5408-0PA00-8AP2", PowerSupply = "6GK5498-0PA00-8AP2";

    [Fact]
    public void FiveLhModulesBreakTheLhLimitAndTwoPortExtendersPass()
    {
        var graph = SolutionFactory.CreateGraph();
        var device = SolutionFactory.CreateDevice("Switch", "ScalanceXM400");
        graph.AddNode(device);
        Rack AddRack(string mlfb, string rackType, int position)
        {
            var rack = SolutionFactory.CreateRack(mlfb);
            rack.RackType = rackType;
            device.Add(rack, graph, position);
            return rack;
        }
        var central = AddRack(Central, "Central", 0);
        for (var i = 1; i <= 6; i++)
        {
            var slot = SolutionFactory.CreateSlot(i.ToString(), i);
            central.Add(slot, i, graph);
            slot.Add(SolutionFactory.CreateModule(i <= 5 ? Lh : Sfp), graph);
        }
        AddRack(PortExtender, "Extension", 1);
        AddRack(PortExtender, "Extension", 2);
        AddRack(PowerSupply, "Extension", 3);

        var createDeviceGraph = new CreateDeviceGraphRule();
        var portExtenders = new ReachedMaxPortExtenderRule();
        var lhModules = new TooManyLhModulesRule();
        var engine = new RulesEngine();
        engine.AddGlobal(graph);
        engine.AddGlobal(Xm400ProductData.Create());
        var initial = new RulesGroup("Cyravex.SelectionTool.Business.Rules.GeneralInitial", new NormalizedFunc<object>(o => true), [createDeviceGraph]);
        // The port extender rule first: a violated rule retracts the device, so later rules no longer see it.
        var family = new RulesGroup("Cyravex.SelectionTool.Business.Rules.ScalanceXM400", new NormalizedFunc<object>(o => true), [portExtenders, lhModules]);
        engine.AddRule(createDeviceGraph);
        engine.AddGroup(initial);
        engine.AddRule(portExtenders);
        engine.AddRule(lhModules);
        engine.AddGroup(family);
        // What the XM-400 AllAutoRulesCompletedRule inserts once the auto rules have run: the family's rules wait for it.
        engine.Assert(device, new RulePassedFact<Xm400AutoRulesCompleted>());

        engine.FireAllRules([initial], [family], []);

        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(lhModules, violation.Rule);
        Assert.Same(device, violation.Object);
        Assert.Equal([central, 4], violation.InvolvedObjects);
        Assert.Contains(portExtenders, engine.FiredRules);
    }

    /// <summary>XM-400 product data: the extender racks' article groups and the central rack's MaxExtensionRacks.</summary>
    public class Xm400ProductData : DispatchProxy
    {
        public static IProductService Create() => Create<IProductService, Xm400ProductData>();

        protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
        {
            nameof(IProductService.IsMemberOfArticleGroup) => ((string)args[1]) switch
            {
                "ExtenderModule" => args[0] is PortExtender or PowerSupply,
                "PowerSupply" => args[0] is PowerSupply,
                _ => false,
            },
            nameof(IProductService.GetArticlePropertyValue) when (string)args[0] == Central && (string)args[1] == "MaxExtensionRacks"
                => ValueWithUnit.Create(2),
            _ => throw new NotSupportedException(method.Name),
        };
    }
}
