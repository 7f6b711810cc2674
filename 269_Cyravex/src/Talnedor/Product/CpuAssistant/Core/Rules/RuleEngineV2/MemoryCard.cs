/*
 * Wraps a solution accessory as a memory card for the rule engine. It answers capacity and
 * article-group questions by looking up its article number in the product service.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Accessory = Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Accessory;
using SolutionModel = Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2;

internal class MemoryCard : Accessory, IMemoryCard
{
    private readonly IProductService _productService;

    public MemoryCard(SolutionModel.Accessory accessory, IProductService productService, ISolutionGraph solutionGraph) : base(
        accessory, productService, solutionGraph)
    {
        _productService = productService;
    }

    /// <summary>
    /// Read from the article's Memory property on every access and converted with AsDouble, so
    /// nothing is cached.
    /// </summary>
    public double Capacity => _productService.GetArticlePropertyValue(Mlfb, "Memory").AsDouble();

    /// <summary>
    /// True only when the article is listed in the KinPlusMemoryCard group.
    /// </summary>
    public bool IsKinPlusMemoryCard()
    {
        return _productService.IsMemberOfArticleGroup(Mlfb, "KinPlusMemoryCard");
    }
}
