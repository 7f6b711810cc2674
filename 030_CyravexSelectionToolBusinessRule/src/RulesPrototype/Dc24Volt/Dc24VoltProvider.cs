/*
 * Describes the power-supplying side of a 24 V circuit: the article that owns the provider
 * interface, whether it belongs to the SelectivityModule article group, and its OutputCurrent
 * property, all looked up once at construction.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

class Dc24VoltProvider : IDc24VoltProvider
{
    public Dc24VoltProvider(NetworkInterface providerInterface, RuleEngineServiceWrapper services)
    {
        // Article must be resolved first, since both lookups below are keyed on its Mlfb.
        Article = NetworkHelper.GetArticleForNetworkInterface(services.SolutionGraph, providerInterface);
        IsSelectivityModule = services.ProductService.IsMemberOfArticleGroup(Article.Mlfb, "SelectivityModule");
        CurrentMax = services.ProductService.GetArticlePropertyValue(Article.Mlfb, "OutputCurrent");
    }

    public ValueWithUnit CurrentMax { get; }
    public bool IsSelectivityModule { get; }
    public IArticle Article { get; }
}
