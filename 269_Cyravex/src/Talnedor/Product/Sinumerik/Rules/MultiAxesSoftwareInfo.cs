/*
 * Builds four SoftwareInfo values for one device, each holding a compatible software article
 * number, its price and an ordered quantity. All four start from the one CNC software article
 * number read from the device's "CncSoftware" container; it is passed to the Sinumerik One data
 * provider to get the compatible article numbers, prices and filter values. The first three
 * quantities sum matching articles over the whole device, while the multi-axes quantity comes from
 * a single article in the device's "Software" container. Everything is computed once in the
 * constructor, so later graph changes show up only if the settable properties are reassigned.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Helper;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal class MultiAxesSoftwareInfo : IMultiAxesSoftwareInfo
{
    private readonly Device _device;
    private readonly ISinumerikOneDataProvider _dataProvider;
    private readonly ISolutionGraph _graph;

    internal MultiAxesSoftwareInfo(Device device, ISinumerikOneDataProvider dataProvider, ISolutionGraph graph)
    {
        _device = device;
        _dataProvider = dataProvider;
        _graph = graph;

        // Each getter below re-reads the CNC software from the graph instead of sharing one
        // lookup, so the four values agree only as long as the graph does not change during
        // construction.
        AxesAndSpindleSoftware = new SoftwareInfo(GetCompatibleIntAxesSoftware(), GetPriceCompatibleIntAxesSoftware(),
            GetIntAxesSoftwareCount());
        PosAxesSoftware = new SoftwareInfo(GetCompatiblePosAxesSoftware(), GetPriceCompatiblePosAxesSoftware(),
            GetPosAxesSoftwareCount());
        ChannelSoftware = new SoftwareInfo(GetCompatibleChannelSoftware(), GetPriceCompatibleChannelSoftware(),
            GetChannelSoftwareCount());
        // Unlike the other three counts, this quantity is not a sum: it is the
        // ProposedOrderQuantity of the first matching article in the "Software" container, or 0
        // when there is none.
        MultipleAxesAndSpindleSoftware = new SoftwareInfo(GetCompatibleMultiAxesSpindleSoftware(),
            GetPriceCompatibleMultiAxesSpindleSoftware(), GetSelectedMultiAxesSoftware()?.ProposedOrderQuantity ?? 0);
    }

    public SoftwareInfo AxesAndSpindleSoftware { get; set; }

    public SoftwareInfo PosAxesSoftware { get; set; }

    public SoftwareInfo ChannelSoftware { get; set; }

    public SoftwareInfo MultipleAxesAndSpindleSoftware { get; set; }

    private string GetCompatibleIntAxesSoftware()
    {
        var cncSoftware = GetCncSoftware();
        return _dataProvider.GetCompatibleIntAxesSoftware(cncSoftware);
    }

    private decimal? GetPriceCompatibleIntAxesSoftware()
    {
        var cncSoftware = GetCncSoftware();
        return _dataProvider.GetPriceCompatibleIntAxesSoftware(cncSoftware);
    }

    private int GetIntAxesSoftwareCount()
    {
        // Sums ProposedOrderQuantity over every article of the device whose Mlfb equals the
        // filter's AdditionalInterpolationAxisAndSpindleMlfb; for example, matches with quantities
        // 2 and 3 give 5, and no match gives 0. The lambda re-runs GetCncSoftware and
        // GetCncSoftwareFilter for each article.
        return _device
            .GetArticlesAll<Article>(_graph)
            .Where(a => a.Mlfb == _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalInterpolationAxisAndSpindleMlfb)
            .Sum(a => a.ProposedOrderQuantity);
    }

    private string GetCompatiblePosAxesSoftware()
    {
        var cncSoftware = GetCncSoftware();
        return _dataProvider.GetCompatiblePosAxesSoftware(cncSoftware);
    }

    private decimal? GetPriceCompatiblePosAxesSoftware()
    {
        var cncSoftware = GetCncSoftware();
        return _dataProvider.GetPriceCompatiblePosAxesSoftware(cncSoftware);
    }

    private int GetPosAxesSoftwareCount()
    {
        // Same summing scheme as the interpolation-axis count, matched against the filter's
        // AdditionalPosAxis value.
        return _device
            .GetArticlesAll<Article>(_graph)
            .Where(a => a.Mlfb == _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalPosAxis)
            .Sum(a => a.ProposedOrderQuantity);
    }

    private string GetCompatibleChannelSoftware()
    {
        var cncSoftware = GetCncSoftware();
        return _dataProvider.GetCompatibleChannelSoftware(cncSoftware);
    }

    private decimal? GetPriceCompatibleChannelSoftware()
    {
        var cncSoftware = GetCncSoftware();
        return _dataProvider.GetPriceCompatibleChannelSoftware(cncSoftware);
    }

    private int GetChannelSoftwareCount()
    {
        // Same summing scheme, matched against the filter's AdditionalChannel value.
        return _device
            .GetArticlesAll<Article>(_graph)
            .Where(a => a.Mlfb == _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).AdditionalChannel)
            .Sum(a => a.ProposedOrderQuantity);
    }

    private string GetCompatibleMultiAxesSpindleSoftware()
    {
        var cncSoftware = GetCncSoftware();
        return _dataProvider.GetCompatibleMultiAxesSpindleSoftware(cncSoftware);
    }

    private decimal? GetPriceCompatibleMultiAxesSpindleSoftware()
    {
        var cncSoftware = GetCncSoftware();
        return _dataProvider.GetPriceCompatibleMultiAxesSpindleSoftware(cncSoftware);
    }

    private Article GetSelectedMultiAxesSoftware()
    {
        var cncSoftware = GetCncSoftware();
        var compatibleMultiSoftware = _dataProvider.GetCompatibleMultiAxesSpindleSoftware(cncSoftware);

        // Returns null when no selected software article carries the compatible multi-axes number;
        // the constructor turns that into a quantity of 0.
        return GetSelectedSoftware().ToList().FirstOrDefault(x => x.Mlfb == compatibleMultiSoftware);
    }

    /// <summary>
    /// Yields an Mlfb only when the container has exactly one direct article child; a missing
    /// container, zero articles or two or more articles all give an empty string.
    /// </summary>
    private string GetCncSoftware()
    {
        var cncSoftwareContainer = ArticleContainerHelper.GetContainer(_graph, _device, "CncSoftware");
        if (cncSoftwareContainer == null)
        {
            return string.Empty;
        }

        var cncSoftwareArticles = _graph.GetDirectChildren<Article>(cncSoftwareContainer).ToList();

        return cncSoftwareArticles.Count == 1 ? cncSoftwareArticles[0].Mlfb : string.Empty;
    }

    private IEnumerable<Article> GetSelectedSoftware()
    {
        // Only direct children of the device are searched, and the first container of type
        // "Software" wins; without one, an empty sequence is returned so callers see no selected
        // software.
        var softwareContainer = _graph.GetDirectChildren<ArticleContainer>(_device).FirstOrDefault(c => c.ContainerType == "Software");

        return softwareContainer != null
            ? _graph.GetDirectChildren<Article>(softwareContainer)
            : Array.Empty<Article>();
    }
}
