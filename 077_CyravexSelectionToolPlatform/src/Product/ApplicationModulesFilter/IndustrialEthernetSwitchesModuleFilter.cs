/*
 * Allows the ArticleSelector module for an Ethernet-switch device only if an article selector
 * built for that device would offer catalog articles. Article-number checks always pass, as do all
 * other modules and device types.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter;

internal class IndustrialEthernetSwitchesModuleFilter : IApplicationModuleFilter
{
    private readonly IProductService _productService;
    private readonly IGroupService _groupService;
    private readonly ISolutionGraph _graph;

    public IndustrialEthernetSwitchesModuleFilter(IProductService productService, IGroupService groupService, ISolutionGraph graph)
    {
        _productService = productService;
        _groupService = groupService;
        _graph = graph;
    }

    public bool IsAllowed(string module, string forMlfb) => true;

    public bool IsAllowed(string module, Device forDevice)
    {
        if (module != "ArticleSelector" || !IsIndustrialEthernetSwitches(forDevice)) { return true; }

        // A fresh selector model is built on each call from the three injected services. The
        // device is assigned before the catalog factory is requested, and HasArticles becomes the
        // result, so false hides the module.
        var vm = new ArticleSelectorModel(new ArticleSelectorMetaInfos
        {
            ProductService = _productService,
            GroupService = _groupService,
            SolutionGraph = _graph
        });
        vm.CurrentDevice = forDevice;
        return vm.GetCatalogFactory().HasArticles;
    }

    private static bool IsIndustrialEthernetSwitches(Device device)
    {
        // A device counts as a switch when its type id is among those returned by
        // DeviceTypes.IndustrialCommunication.GetSwitches().
        return DeviceTypes.IndustrialCommunication.GetSwitches().Contains(device.DeviceTypeId);
    }
}
