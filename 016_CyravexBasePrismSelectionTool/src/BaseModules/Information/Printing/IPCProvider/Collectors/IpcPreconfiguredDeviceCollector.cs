/*
 * Selects the catalog items that print as fixed articles and turns each into an article tree item
 * with MLFB, name, description and hyperlink. An item qualifies when it is itself an article, or
 * when its type structure is a product definition graph with no IPC options. In the optionless
 * case the MLFB comes from the graph's current configuration; otherwise the item's own MLFB is
 * used. Items are yielded lazily in input order.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.XGraph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Collectors;

internal class IpcPreconfiguredDeviceCollector : IIpcPreconfiguredDeviceCollector
{
    private readonly IIpcService _ipcService;
    private readonly IProductDefinitionGraphService _graphService;
    private readonly IProductService _productService;
    private readonly HyperlinkBuilder _hyperlinkBuilder;

    public IpcPreconfiguredDeviceCollector(IIpcService ipcService, IProductDefinitionGraphService graphService,
        IProductService productService, HyperlinkBuilder hyperlinkBuilder)
    {
        _ipcService = ipcService;
        _graphService = graphService;
        _productService = productService;
        _hyperlinkBuilder = hyperlinkBuilder;
    }

    public IEnumerable<IpcArticleTreeItem> Collect(IEnumerable<ICatalogItem> fromIpcs)
    {
        foreach (ICatalogItem ipc in fromIpcs)
        {
            IProductDefinitionGraph? ipcTypeStructure = _ipcService.GetIpcTypeStructure(ipc.Id) as IProductDefinitionGraph;
            // A null structure, or one that is not a product definition graph, counts as
            // configurable, so such an item passes only if IsArticle is true. Example: IsArticle
            // false with options gives skipped; IsArticle false with no options gives included
            // with a derived MLFB.
            bool isNonConfigurableIpc = ipcTypeStructure != null && IsNonConfigurableIpc(ipcTypeStructure);
            if (!ipc.IsArticle && !isNonConfigurableIpc)
            {
                continue;
            }

            yield return ArticleTreeItem(_graphService, ipc, ipcTypeStructure, isNonConfigurableIpc);
        }
    }

    private bool IsNonConfigurableIpc(IXGraph ipcTypeStructure)
    {
        // A structure is non-configurable exactly when the IPC service reports no option groups
        // for it.
        return !_ipcService.GetIpcOptions(ipcTypeStructure).Any();
    }

    private IpcArticleTreeItem ArticleTreeItem(IProductDefinitionGraphService graphService, ICatalogItem ipc, IProductDefinitionGraph? ipcTypeStructure, bool isNonConfigurableIpc)
    {
        // IsArticle is set to true even for items included only because they have no options.
        // Children starts as an empty list.
        IpcArticleTreeItem item = new()
        {
            IsArticle = true,
            Mlfb = isNonConfigurableIpc ? IpcMlfb(graphService, ipcTypeStructure!) : ipc.Mlfb,
            Name = ipc.Text,
            Description = _productService.GetDescription(ipc.Id, CultureInfo.CurrentCulture),
            Children = [],
        };

        // The hyperlink is built after Mlfb is set, so it uses the derived MLFB for optionless
        // types and the item's own MLFB otherwise.
        item.Hyperlink = _hyperlinkBuilder.BuildNodeHyperlink(item.Mlfb);

        return item;
    }

    private static string IpcMlfb(IProductDefinitionGraphService graphService, IProductDefinitionGraph ipcTypeStructure)
    {
        return IpcHelper.GetCurrentIpcConfigurationAsMlfb(graphService, ipcTypeStructure);
    }
}
