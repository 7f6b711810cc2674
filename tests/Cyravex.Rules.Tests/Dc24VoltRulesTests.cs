using System.Reflection;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Dc24Volt;
using Cyravex.Shared.Units;
using Xunit;
using Dc24VoltAutoRulesCompleted = Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto.AllAutoRulesCompletedRule;

namespace Cyravex.Rules.Tests;

/// <summary>
/// 24 V power budget: two 24 V networks, each fed through a selectivity module of 3 A output current. A consumer
/// drawing 5 A peak exceeds it (violation on that network); one drawing 2 A is within it. The consumption comes from
/// part 027's 24 V calculation service (the device-wide peak current of a Y-Link), found through the calculation
/// service locator that the rule resolves as a global.
/// </summary>
public class Dc24VoltRulesTests
{
    private const string SelectivityModule = "6EP4436-8XB00-0CY0", Consumer = "6ES7197-1LB00-0XA0";

    private readonly ISolutionGraph _graph = SolutionFactory.CreateGraph();

    private NetworkInterface Interface(string name, string mlfb, double peakCurrent)
    {
        var device = SolutionFactory.CreateDevice(name, "Y_LINK");
        device.SetProperty("ModifiedPeakCurrent", peakCurrent);
        _graph.AddNode(device);
        var module = SolutionFactory.CreateModule(mlfb);
        device.Add(module, _graph);
        var networkInterface = SolutionFactory.CreateNetworkInterface("24V", "Dc24Volt", 0);
        networkInterface.SetProperty("Dc24VoltInterfaceType", "Dc24Volt1L");
        module.Add(networkInterface, _graph);
        return networkInterface;
    }

    private Network Network(double consumerPeakCurrent)
    {
        var network = SolutionFactory.CreateNetwork("Dc24Volt");
        _graph.AddNode(network);
        _graph.Connect(Interface("Supply" + consumerPeakCurrent, SelectivityModule, 0), network);
        _graph.Connect(Interface("Consumer" + consumerPeakCurrent, Consumer, consumerPeakCurrent), network);
        return network;
    }

    [Fact]
    public void ConsumerAboveTheSelectivityModulesOutputCurrentBreaksTheRuleAndOneBelowPasses()
    {
        var exceeded = Network(5.0);
        var enough = Network(2.0);

        var rule = new SelectiveHedgingExceededByOutputCurrentRule();
        var engine = new RulesEngine();
        engine.AddGlobal(_graph);
        engine.AddGlobal(ProductData.Create());
        engine.AddGlobal(new CalculationServiceLocator(null, null, null, null));
        var family = new RulesGroup("Cyravex.SelectionTool.Business.Rules.Dc24Volt", new NormalizedFunc<object>(o => true), [rule]);
        engine.AddRule(rule);
        engine.AddGroup(family);
        // What the 24 V AllAutoRulesCompletedRule inserts once the auto rules have run: the rule waits for it.
        engine.Assert(new RulePassedFact<Dc24VoltAutoRulesCompleted>());

        engine.FireAllRules([], [family], []);

        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(rule, violation.Rule);
        Assert.Same(exceeded, violation.Object);
        Assert.NotSame(enough, violation.Object);
        Assert.Equal(3.0, ((ValueWithUnit)violation.InvolvedObjects[1]).AsDouble());
    }

    /// <summary>Product data: the selectivity module's group and output current (3 A).</summary>
    public class ProductData : DispatchProxy
    {
        public static IProductService Create() => Create<IProductService, ProductData>();

        protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
        {
            nameof(IProductService.IsMemberOfArticleGroup) => (string)args[0] == SelectivityModule && (string)args[1] == "SelectivityModule",
            nameof(IProductService.GetArticlePropertyValue) when (string)args[0] == SelectivityModule && (string)args[1] == "OutputCurrent"
                => ValueWithUnit.Create(3.0, Unit.Ampere),
            "GetDeviceFamily" => null,
            _ => throw new NotSupportedException(method.Name),
        };
    }
}
