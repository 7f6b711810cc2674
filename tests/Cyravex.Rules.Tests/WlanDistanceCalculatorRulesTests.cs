/*
 * Builds two distance calculator devices that differ only in their WlanConfigurationComplete
 * property and runs DeviceStatusRule after CreateDeviceGraphRule in a RulesEngine, wired as in
 * S7RulesTests with the graph and product data as globals. It checks that only the device with an
 * incomplete configuration yields a violation and that its rule type is Warning.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.SelectionTool.Business.Rules.WlanDistanceCalculator;
using Xunit;

namespace Cyravex.Rules.Tests;

/// <summary>WLAN distance calculator family: a calculation that is not applied is reported, an applied one is not.</summary>
public class WlanDistanceCalculatorRulesTests
{
    [Fact]
    public void OnlyTheCalculatorWhoseConfigurationIsIncompleteIsReported()
    {
        var graph = SolutionFactory.CreateGraph();
        // The local function captures the graph; each calculator gets one article and the flag
        // written by bool.ToString, that is "True" or "False".
        Device Calculator(string name, bool complete)
        {
            var device = SolutionFactory.CreateDevice(name, "IWLAN_DistanceCalculator");
            graph.AddNode(device);
            device.Add(SolutionFactory.CreateArticle("6GK5-AP"), graph);
            device.SetProperty("WlanConfigurationComplete", complete.ToString(), true);
            return device;
        }
        var applied = Calculator("Applied", true);
        var pending = Calculator("Pending", false);

        var createDeviceGraph = new CreateDeviceGraphRule();
        var deviceStatus = new DeviceStatusRule();
        var engine = new RulesEngine();
        engine.AddGlobal(graph);
        engine.AddGlobal(RuleMechanismTests.ProductData.Create());
        var initial = new RulesGroup("Cyravex.SelectionTool.Business.Rules.GeneralInitial", new NormalizedFunc<object>(o => true), [createDeviceGraph]);
        var family = new RulesGroup("Cyravex.SelectionTool.Business.Rules.WlanDistanceCalculator", new NormalizedFunc<object>(o => true), [deviceStatus]);
        engine.AddRule(createDeviceGraph);
        engine.AddGroup(initial);
        engine.AddRule(deviceStatus);
        engine.AddGroup(family);
        engine.Assert(applied, pending);

        engine.FireAllRules([initial], [family], []);

        // Exactly one violation, on Pending, so Applied raises none.
        var violation = Assert.Single(engine.ConstraintViolations);
        Assert.Same(pending, violation.Object);
        Assert.Equal("Warning", violation.Rule.RuleType);
    }
}
