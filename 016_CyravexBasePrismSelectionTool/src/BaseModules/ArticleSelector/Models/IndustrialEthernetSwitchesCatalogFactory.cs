/*
 * Sets up the Industrial Ethernet switches accessory catalog on top of AccessoryCatalogFactory,
 * naming its group and the priority cache it uses.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;

internal class IndustrialEthernetSwitchesCatalogFactory : AccessoryCatalogFactory
{
    private static readonly PriorityCache StaticPriorityCache = new();

    public IndustrialEthernetSwitchesCatalogFactory(IProductService productService, ISolutionGraph graph, Device device, CultureInfo culture, IGroupService groupService, PriorityCache priorityCache)
        : base(productService, graph, device, culture, groupService, false)
    {
        // When no cache is passed in, every instance of this class shares one static cache. Init
        // is called only once the cache has been assigned.
        PriorityCache = priorityCache ?? StaticPriorityCache;

        Init();
    }

    protected override PriorityCache PriorityCache { get; }
    protected override string GroupName => "IndustrialEthernetSwitchesAccessoryCatalog";
}
