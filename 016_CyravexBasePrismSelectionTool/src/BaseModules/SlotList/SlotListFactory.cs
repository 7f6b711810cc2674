/*
 * Builds a tree of slot summaries for a set of devices and decides which optional columns a slot
 * list should show. GetSlotList walks each device. GetSortedArticles supplies the ordered child
 * articles at every level, Create turns each article into a SlotSummary, and MapTree nests the
 * results. GetSlotListVisibilities then flattens that tree and turns a column on only if at least
 * one summary has a value for it. HasSlotList runs the full build just to test whether the result
 * is empty.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;

using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList
{
public class SlotListFactory: ISlotListFactory
{
/// <summary>
/// Supplies the equipment tag both when summaries are built and when the tag column's visibility is
/// decided.
/// </summary>
private readonly IEquipmentIdentifierService _equipmentIdentifierService;

/// <summary>
/// Sort key for non-rack articles directly under a device, which places them after racks with a
/// lower position; because OrderBy is stable, articles with equal keys keep their original order.
/// </summary>
private const int MaxFallbackSorting = 99;

public SlotListFactory(IEquipmentIdentifierService equipmentIdentifierService)
{
    _equipmentIdentifierService = equipmentIdentifierService;
}

private SlotSummary Create(Article article, ISolutionGraph solutionGraph)
{
    // The incoming slot links the article to the slot it sits in and is null when there is none.
    // In that case RackName and SlotName stay null, unless the article is itself a rack, which
    // uses its own name.
    var slotIncoming = article.GetSlotIncoming(solutionGraph);
    var summary = new SlotSummary(article)
    {
        RackName = article is Rack ? article.Name : slotIncoming?.Source.Name,
        SlotName = slotIncoming?.Name,
        ArticleNumber = article.Mlfb,
        EquipmentTag = _equipmentIdentifierService.GetCompleteTag(article),
        ColorLens = article.GetProperty("ColorLens")?.ToString(),
        LabelText = article.GetProperty("LabelText")?.ToString(),
        LabelType = article.GetProperty("LabelType")?.ToString()
    };

    return summary;
}

/// <summary>
/// The children depend on the parent's kind. A device yields its unplugged, order-only articles not
/// created by the sizer, with racks first by position, but only if it has at least one rack. A rack
/// yields the articles plugged into its visible slots, in slot order. Anything else yields its
/// direct children sorted by article text in the current culture.
/// </summary>
private IEnumerable<Article> GetSortedArticles(Identifiable parent, ISolutionGraph solutionGraph, IProductService productService)
{
    var list = Enumerable.Empty<Article>();

    if (parent is Device device)
    {
        var articles = device.GetArticlesUnpluggedWithOrderOnly<Article>(solutionGraph).Where(article => article.GetProperty("CreatedBySizer") == null).ToList();
        var racks = articles.OfType<Rack>();
        var hasAllowedRacks = HasAllowedRacks(racks);
        // A device with no racks keeps the empty list, so it adds nothing to the slot list.
        if (hasAllowedRacks)
        {
            list = SortDirectDeviceArticles(articles, solutionGraph);
        }
    }
    else if (parent is Rack rack)
    {
                // always show the racks in slot order
        list = rack.GetOrderedSlots(solutionGraph).Where(slot => slot.Visible).Select(slot => slot.PluggedArticle(solutionGraph)).Where(article => null != article);
    }
    else
    {
        list = solutionGraph.GetDirectChildren<Article>(parent).OrderBy(x => productService.GetArticleText(x.Mlfb, CultureInfo.CurrentCulture));
    }

    // Pseudo articles are dropped from every branch, including the device and rack branches.
    return list.Where(article => !IsPseudoArticle(article, productService));
}

private bool IsPseudoArticle(IArticle article, IProductService productService)
{
    // Racks are exempt even if their article number belongs to the pseudo group.
    if (article is Rack)
    {
        return false;
    }

    return productService.IsMemberOfArticleGroup(article.Mlfb, "PseudoArticle");
}

/// <summary>
/// The device's sorted articles become root summaries. MapTree is given GetSortedArticles again as
/// the child selector for each article, and a setter that attaches the mapped children. The root
/// lists of all devices are concatenated in device order.
/// </summary>
public IEnumerable<SlotSummary> GetSlotList(IEnumerable<Device> devices, ISolutionGraph solutionGraph, IProductService productService)
{
    var summaries = new List<SlotSummary>();

    foreach (var device in devices)
    {
        var treeSummaries = GetSortedArticles(device, solutionGraph, productService).MapTree(
            businessObject => Create(businessObject, solutionGraph),
            item => GetSortedArticles(item, solutionGraph, productService),
            (slotSummary, newChildren) => { slotSummary.Children = newChildren; });
        summaries.AddRange(treeSummaries);
    }

    return summaries;
}

public SlotListVisibilities GetSlotListVisibilities(IEnumerable<SlotSummary> summaries, ISolutionGraph solutionGraph)
{
    // Depth-first flattening lets each flag see nested summaries, not only roots. With no
    // summaries at all, a default SlotListVisibilities is returned.
    var flatSummaries = summaries.DepthFlatten(item => item.Children).ToList();
    if (!flatSummaries.Any())
    {
        return new SlotListVisibilities();
    }

    return new SlotListVisibilities
    {
        ShowEquipmentTag = IsEquipmentTagVisibility(flatSummaries),
        ShowColorLens = IsColorLensVisibility(flatSummaries),
        ShowLabelText = IsLabelTextVisibility(flatSummaries),
        ShowLabelType = IsLabelTypeVisibility(flatSummaries),
        ShowRackName = IsRackNameVisibility(solutionGraph, flatSummaries)
    };
}

private bool IsEquipmentTagVisibility(List<SlotSummary> flatSummaries)
{
    // The tag is requested from the service again for the wrapped article, rather than read from
    // the summary's EquipmentTag.
    return flatSummaries.Any(x => _equipmentIdentifierService.GetCompleteTag(x.WrappedArticle) != null);
}

private bool HasAllowedRacks(IEnumerable<Rack> racks)
{
    return racks.Any();
}

public bool HasSlotList(IEnumerable<Device> devices, ISolutionGraph solutionGraph, IProductService productService)
{
    // Builds the whole slot list eagerly, then only checks that it has at least one root entry.
    return GetSlotList(devices, solutionGraph, productService).Any();
}

private bool IsColorLensVisibility(IEnumerable<SlotSummary> flatSummaries)
{
    return flatSummaries.Any(item => !string.IsNullOrEmpty(item.ColorLens));
}

private bool IsLabelTextVisibility(IEnumerable<SlotSummary> flatSummaries)
{
    return flatSummaries.Any(item => !string.IsNullOrEmpty(item.LabelText));
}

private bool IsLabelTypeVisibility(IEnumerable<SlotSummary> flatSummaries)
{
    return flatSummaries.Any(item => !string.IsNullOrEmpty(item.LabelType));
}

private bool IsRackNameVisibility(ISolutionGraph solutionGraph, IEnumerable<SlotSummary> flatSummaries)
{
    // Example: two summaries from device A, which has two unplugged racks, and one from device B,
    // which has one rack, give the distinct devices A and B. A's count is 2 > 1, so the rack name
    // column is shown.
    return flatSummaries.Select(item => solutionGraph.GetParent<Device>(item.WrappedArticle)).Distinct().Any(device => device.GetArticlesUnplugged<Rack>(solutionGraph).Count() > 1);
}

private IEnumerable<Article> SortDirectDeviceArticles(IEnumerable<Article> articles, ISolutionGraph solutionGraph)
{
    // Example: racks at positions 2 and 1 plus one other article sort as rack 1, rack 2, then the
    // article with key 99.
    return articles.OrderBy(article => article is Rack r ? r.GetPosition(solutionGraph) : MaxFallbackSorting);
}
}
}
