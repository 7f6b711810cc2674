/*
 * Calculates 24 V DC currents for devices whose 1L supply comes from a CPU. Only modules whose
 * digital outputs are stored as 24 V DC can have a 2L infeed or load current. In each rack, just
 * the first plugged article that is a CPU with positive 1L consumption needs a 1L interface.
 * Network-interface currents are worked out per rack by the base class, and a single article's
 * current is its own 1L value.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Shared_ValueWithUnitExtensions = Cyravex.Shared.Units.ValueWithUnitExtensions; // workaround for VS code

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

internal class Dc24VoltCalculatorLogo8 : Dc24VoltCalculatorBase
{
    public Dc24VoltCalculatorLogo8(IProductService productService) : base(productService)
    { }

    public override bool AreCurrentsDefinedByUser => false;

    protected override IEnumerable<string> InfeedInclusion
    {
        get
        {
            yield return "DigitalOutput";
            yield return "DigitalInputOutput";
        }
    }

    /// <summary>
    /// Both product properties must match: the voltage must equal 24 V and the type must be the
    /// string "DC". Any other voltage, or a missing type, rules out the infeed.
    /// </summary>
    public override bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article)
    {
        if (!base.CanHaveInfeed2L(solutionGraph, article))
            return false;

        var digitalOutputVoltage =
            ProductService.GetArticlePropertyValue(article.Mlfb, "DigitalOutputVoltage");
        var digitalOutputVolageType =
            ProductService.GetArticlePropertyValue(article.Mlfb, "DigitalOutputVoltageType");

        return digitalOutputVoltage == 24.As(Unit.Volt) && digitalOutputVolageType.AsString(null, false) == "DC";
    }

    public override bool CanHaveLoadCurrent2L(ISolutionGraph graph, Article article)
    {
        return CanHaveInfeed2L(graph, article);
    }

    public override bool SupportsDetailedCalculation(Device device)
    {
        return true;
    }

    /// <summary>
    /// A CPU with zero or negative 1L consumption gets no 1L interface.
    /// </summary>
    private bool CanHaveInterface1L(Article article)
    {
        return IsCpu(article) && GetCurrentConsumption1L(article) > 0;
    }

    private static IEnumerable<Module> GetAllPluggedModules(ISolutionGraph solutionGraph, Article article)
    {
        return solutionGraph.GetDevice(article).GetArticlesPluggedInRacks<Module>(solutionGraph);
    }

    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return GetCurrentConsumptionInRack(solutionGraph, networkInterface);
    }

    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
    {
        return GetCurrentConsumption1L(articleInSegment);
    }

    public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
    }

    /// <summary>
    /// A positive stored maximum is used as it is. Otherwise the nominal value is scaled by 1.5, so
    /// 0.4 A becomes 0.6 A.
    /// </summary>
    public override double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
    {
        var result = GetDoubleFromProductData(article, "CurrentConsumptionMax");
        var normal = GetDoubleFromProductData(article, "CurrentConsumtion");
        return result > 0 ? result : normal * 1.5;
    }

    public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
    {
        return IsCpu(article) && CanHaveInterface1L(article);
    }

    public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    /// <summary>
    /// With several qualifying CPUs in one rack, only the first in plug order returns true. An
    /// article without a parent rack gives null here, so it returns false.
    /// </summary>
    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        var rack     = GetRackForArticle(article, solutionGraph);
        var pluggeds = rack?.GetArticlesPlugged<Article>(solutionGraph);
        return article == pluggeds?.FirstOrDefault(CanHaveInterface1L);
    }

    private static Rack? GetRackForArticle(Article article, ISolutionGraph solutionGraph)
    {
        return solutionGraph.GetParent<Rack>(article);
    }
}
