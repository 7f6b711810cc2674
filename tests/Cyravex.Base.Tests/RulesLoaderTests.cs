using Cyravex.Base.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using Moq;
using Et200Sp = Cyravex.SelectionTool.Business.Rules.ET200_SP;
using Xunit;

namespace Cyravex.Base.Tests;

/// <summary>
/// The rules loader of 015 hands the rule families of 030 to the rules engine of 047 through the rules manager, as
/// the program does at start: the general groups first, one group per device family, and (new rules mode) without
/// the old rules that an enforcer of the rule prototype factory replaces.
/// </summary>
[Collection("ServiceLocator")]
public class RulesLoaderTests
{
    [Fact]
    public void TheRuleFamiliesReachTheEngineGroupedByDeviceType()
    {
        var manager = new RulesManager();
        var locator = new Mock<IServiceLocator>();
        locator.Setup(l => l.GetInstance<IRulesManager>()).Returns(manager);
        locator.Setup(l => l.GetInstance<IEditionsService>()).Returns(Mock.Of<IEditionsService>());
        ServiceLocator.SetLocatorProvider(() => locator.Object);
        var features = new Mock<IFeatureService>();
        features.Setup(f => f.GetMode(RulePrototypeFeature.Instance)).Returns(RulePrototypeFeature.UseNewRulesMode);
        typeof(FeatureFlags).GetProperty(nameof(FeatureFlags.Service))!.SetValue(null, features.Object);

        var productService = Mock.Of<IProductService>();
        manager.Add(new RuleFactory(productService, null, features.Object, null, null));
        manager.Add(new RulesLoader(null, productService));
        var engine = new RulesEngine();
        manager.AddToRulesEngine(engine);

        var groups = engine.Groups.ToList();
        Assert.Equal(RulesLoader.InitialGeneralRulesNamespace, groups[0].Name);
        Assert.Equal(RulesLoader.FinalGeneralRulesNamespace, groups[1].Name);
        var station = SolutionFactory.CreateDevice("Station", "ET200_SP");
        var et200Sp = Assert.Single(groups, g => g.Rules.OfType<Et200Sp.ShowBusCycleInfoRule>().Any());
        Assert.True(et200Sp.MemberPredicate.Execute(station));
        Assert.False(et200Sp.MemberPredicate.Execute(SolutionFactory.CreateDevice("Plc", "S7_300")));
        // ExistingRackEnforcer replaces the old NotExistsRackAutoRule of the family; its other auto rules stay.
        Assert.DoesNotContain(et200Sp.Rules, r => r is Et200Sp.Auto.NotExistsRackAutoRule);
        Assert.Contains(et200Sp.Rules, r => r is Et200Sp.Auto.NotExistsEt200AlRackAutoRule);
        Assert.NotNull(engine.GetRule(typeof(Et200Sp.ShowBusCycleInfoRule)));
    }
}
