/*
 * Sets up the IPC and panel accessory catalog on AccessoryCatalogFactory, passing true where the
 * switches factory passes false.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;

internal class IpcPanelCatalogFactory : AccessoryCatalogFactory
{
    private static readonly PriorityCache StaticPriorityCache = new();

    public IpcPanelCatalogFactory(IProductService productService, ISolutionGraph graph, Device device, CultureInfo culture, IGroupService groupService, PriorityCache priorityCache)
        : base(productService, graph, device, culture, groupService, true)
    {
        // With no cache given, all instances share this class's static cache, which is set before
        // Init runs.
        PriorityCache = priorityCache ?? StaticPriorityCache;

        Init();
    }

    protected override PriorityCache PriorityCache { get; }
    protected override string GroupName => "IpcAndPanelAccessoryCatalog";
}
