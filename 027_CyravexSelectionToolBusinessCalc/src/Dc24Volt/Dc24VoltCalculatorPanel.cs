/*
 * Calculates 24 V DC currents for panel devices. It sums the 1L consumption of the connection
 * boxes and M-type panel articles that are unplugged and order-only. Detailed calculation is not
 * supported, and no article supplies or is supplied by 1L. Whether a 1L interface is needed
 * depends on the device type and on the article being a panel; a mobile panel needs one only if a
 * connection box or loading station is present.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

internal class Dc24VoltCalculatorPanel : Dc24VoltCalculatorBase
{
    public Dc24VoltCalculatorPanel(IProductService productService) : base(productService)
    { }

    public override bool AreCurrentsDefinedByUser => false;

    public override bool SupportsDetailedCalculation(Device device)
    {
        return false;
    }

    /// <summary>
    /// Counts only unplugged, order-only articles that are connection boxes or panels. Plugged
    /// articles are ignored.
    /// </summary>
    private IEnumerable<Article> GetConsumers(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return solutionGraph.GetDevice(networkInterface)
            .GetArticlesUnpluggedWithOrderOnly<Article>(solutionGraph, true)
            .Where(a => IsConnectionBox(a) || IsPanel(a));
    }

    /// <summary>
    /// A device with no consumers gives 0.
    /// </summary>
    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return GetConsumers(solutionGraph, networkInterface).Select(GetCurrentConsumption1L).DefaultIfEmpty(0).Sum();
    }

    /// <summary>
    /// Other articles in the segment contribute nothing.
    /// </summary>
    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
    {
        if (IsConnectionBox(articleInSegment) || IsPanel(articleInSegment))
            return GetCurrentConsumption1L(articleInSegment);
        return 0;
    }

    public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return GetConsumers(solutionGraph, networkInterface).Select(consumer => GetCurrentConsumptionMax1L(consumer, solutionGraph)).DefaultIfEmpty(0).Sum();
    }

    private bool HasConnectionBoxOrLoadingStation(ISolutionGraph solutionGraph, Article article)
    {
        return solutionGraph.GetDevice(article)
            .GetArticlesUnpluggedWithOrderOnly<Article>(solutionGraph, true)
            .Any(a => IsConnectionBox(a) || IsLoadingStation(a));
    }

    private bool IsConnectionBox(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "ConnectionBox");
    }

    private static bool IsConnectionBoxDevice(ISolutionGraph solutionGraph, Article article)
    {
        return solutionGraph.GetDevice(article).DeviceTypeId == "ConnectionBox";
    }

    private bool IsLoadingStation(Article article)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "LoadingStation");
    }

    private static bool IsMobilePanel(ISolutionGraph solutionGraph, Article article)
    {
        var device = solutionGraph.GetDevice(article);
        return device.DeviceTypeId is "MobilePanel" or "MobilePanel2nd";
    }

    /// <summary>
    /// Both checks must hold: article type "M" and membership in the "Panel" group.
    /// </summary>
    private bool IsPanel(Article article)
    {
        var isMPart  = ProductService.GetArticleType(article.Mlfb) == "M";
        var isHmiRef = ProductService.IsMemberOfArticleGroup(article.Mlfb, "Panel");
        return isMPart && isHmiRef;
    }

    public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    /// <summary>
    /// Checks run in a fixed order. A ConnectionBox device always needs the interface. A non-panel
    /// article never does. A panel on a non-mobile device always does. A mobile panel needs it only
    /// if a connection box or loading station is present.
    /// </summary>
    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        if (IsConnectionBoxDevice(solutionGraph, article))
            return true;

        if (!IsPanel(article))
            return false;

        if (!IsMobilePanel(solutionGraph, article))
            return true;

        return HasConnectionBoxOrLoadingStation(solutionGraph, article);
    }
}
