/*
 * Builds an S7-400 device graph by hand and registers an initial rule group and a family rule
 * group in a RulesEngine, with the graph and product data as globals. It asserts passed facts for
 * the family's other auto rules, then fires. The test checks that the front connector rule does
 * its work before the completion rule fires.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;
using Cyravex.SelectionTool.Business.Rules.S7_400.Auto;
using Cyravex.Shared.Units;
using Xunit;
using ProductData = Cyravex.Rules.Tests.Et200SpRackSlotRulesTests.ProductData;

namespace Cyravex.Rules.Tests;

/// <summary>A family's AllAutoRulesCompletedRule fires only once every auto rule of the family has passed.</summary>
public class AutoRulesCompletionTests
{
    [Fact]
    public void S7400CompletionWaitsForTheFrontConnectorsToBeAdded()
    {
        // A module that needs two front connectors and holds one.
        var graph = SolutionFactory.CreateGraph();
        var device = SolutionFactory.CreateDevice("Station", "S7_400");
        graph.AddNode(device);
        var rack = SolutionFactory.CreateRack("UR2");
        device.Add(rack, graph, 0);
        var slot = SolutionFactory.CreateSlot("1", 1);
        rack.Add(slot, 1, graph);
        var module = SolutionFactory.CreateModule("SM");
        slot.Add(module, graph);
        module.Add(SolutionFactory.CreateAccessory("FC"), graph);
        // ProductData comes from the ET 200SP tests; this call places "FC" in the FrontConnector
        // group.
        var productData = ProductData.Create(("FC", "FrontConnector"));
        ((ProductData)(object)productData).Properties[("SM", "FrontConnectorCount")] = 2.As(Unit.Number);

        var completed = new AllAutoRulesCompletedRule();
        var frontConnectors = new FrontConnectorCountChangeAutoRule();
        var engine = new RulesEngine();
        engine.AddGlobal(graph);
        engine.AddGlobal(productData);
        var createDeviceGraph = new CreateDeviceGraphRule();
        // Groups are keyed by namespace string, and their predicates accept every object.
        var initial = new RulesGroup("Cyravex.SelectionTool.Business.Rules.GeneralInitial", new NormalizedFunc<object>(o => true), [createDeviceGraph]);
        var family = new RulesGroup("Cyravex.SelectionTool.Business.Rules.S7_400", new NormalizedFunc<object>(o => true), [completed, frontConnectors]);
        foreach (var group in new[] { initial, family })
        {
            // Each rule is added to the engine before its group is registered.
            foreach (var rule in group.Rules) engine.AddRule(rule);
            engine.AddGroup(group);
        }
        // The other auto rules of the family have passed.
        engine.Assert(device, new RulePassedFact<ArticleInWrongDeviceTypeRule>(), new RulePassedFact<CleanSlotVisibilityAutoRule>(),
            new RulePassedFact<MoveAllRightModulesAfter2SlotModuleAutoRule>(), new RulePassedFact<HighCpus2SynchModulesAutoRule>(),
            new RulePassedFact<SetArticlePropertiesAutoRule>(), new RulePassedFact<SetDevicePropertiesAutoRule>(),
            new RulePassedFact<SetRackInfoAutoRule>(), new RulePassedFact<SetSlotsForModuleAutoRule>(),
            new RulePassedFact<SetSimaticSiplusCatalogRule>());

        // The initial group is passed in the first list, the family group in the second, and the
        // third list is empty.
        engine.FireAllRules([initial], [family], []);

        // One connector was present and one was added, giving 2.
        Assert.Equal(2, module.GetSubArticlesDirect<Article>(graph).Count());
        // Among these two rules the fired order must be the front connector rule, then completion.
        Assert.Equal([frontConnectors, completed], engine.FiredRules.Where(r => r == completed || r == frontConnectors));
    }
}
