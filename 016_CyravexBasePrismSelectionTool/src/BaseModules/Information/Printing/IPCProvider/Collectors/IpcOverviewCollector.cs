/*
 * Assembles the whole IPC catalog for printing from the industrial PC items given at construction.
 * It runs the data, distinct-accessories and preconfigured-device collectors over that same
 * sequence, copying each result into a list, and fetches the hyperlink disclaimer text. Then it
 * sets the accessories and preconfigured headers, which stay empty when their lists are empty. The
 * price collector runs last and receives the assembled catalog, so all lists are already filled
 * when prices are added.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Collectors;

public class IpcOverviewCollector : IIpcOverviewCollector
{
    private const string AccessoriesHeaderId = "Ipc.AccessoriesHeader";
    private const string PreconfiguredIpcHeaderTextId = "Ipc.PreconfiguredIpcsHeader";
    private const string HyperlinkDisclaimer = "ArticleCatalog.ArticleFootNote";

    private readonly ITextProvider<string> _textProvider;
    private readonly IIpcAccessoriesCollector _ipcAccessoriesCollector;
    private readonly IIpcDataCollector _ipcDataCollector;
    /// <summary>
    /// This one sequence is enumerated separately by three collectors, so a lazy source is
    /// evaluated three times.
    /// </summary>
    private readonly IEnumerable<ICatalogItem> _industrialPcs;
    private readonly IIpcPreconfiguredDeviceCollector _preconfiguredIpcCollector;
    private readonly IIpcPriceCollector _ipcPriceCollector;

    public IpcOverviewCollector(IEnumerable<ICatalogItem> industrialPcs, ITextProvider<string> textProvider,
        IIpcAccessoriesCollector ipcAccessoriesCollector, IIpcDataCollector ipcDataCollector, IIpcPreconfiguredDeviceCollector preconfiguredIpcCollector, IIpcPriceCollector ipcPriceCollector)
    {
        _textProvider = textProvider;
        _ipcAccessoriesCollector = ipcAccessoriesCollector;
        _ipcDataCollector = ipcDataCollector;
        _preconfiguredIpcCollector = preconfiguredIpcCollector;
        _ipcPriceCollector = ipcPriceCollector;
        _industrialPcs = industrialPcs;
    }

    /// <summary>
    /// Header texts and prices depend on the collected lists, so they come after the initializer
    /// that builds those lists.
    /// </summary>
    public async Task<IpcCatalog> CollectAsync()
    {
        IpcCatalog overviewData = new()
        {
            IpcData = _ipcDataCollector.Collect(_industrialPcs).ToList(),
            Accessories = _ipcAccessoriesCollector.CollectDistinct(_industrialPcs).ToList(),
            PreconfiguredIpcs = _preconfiguredIpcCollector.Collect(_industrialPcs).ToList(),
            HyperlinkDisclaimer = _textProvider.GetText(HyperlinkDisclaimer),
        };

        overviewData.AccessoriesHeader = HeaderText(overviewData.Accessories, AccessoriesHeaderId);
        overviewData.PreconfiguredIpcHeader = HeaderText(overviewData.PreconfiguredIpcs, PreconfiguredIpcHeaderTextId);

        // With ConfigureAwait(false), the return after the price step may run on a thread-pool
        // thread instead of the caller's context.
        await _ipcPriceCollector.CollectAsync(overviewData).ConfigureAwait(false);

        return overviewData;
    }

    private string HeaderText<T>(IEnumerable<T> data, string headerTextId)
    {
        return !data.Any() ? string.Empty : _textProvider.GetText(headerTextId);
    }
}
