/*
 * Allows the ArticleSelector module for panel and IPC devices only when an article selector model
 * built for that device reports catalog articles. Every article-number query passes, as do other
 * modules and other device types.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter
{
    internal class IpcAndPanelAccessoriesModuleFilter : IApplicationModuleFilter
    {
        private readonly IProductService _productService;
        private readonly IGroupService _groupService;
        private readonly ISolutionGraph _graph;
        
        public IpcAndPanelAccessoriesModuleFilter(IProductService productService, IGroupService groupService, ISolutionGraph graph)
        {
            _productService = productService;
            _groupService = groupService;
            _graph = graph;
        }
        
        public bool IsAllowed(string module, string forMlfb)
        {
            return true;
        }

        public bool IsAllowed(string module, Device forDevice)
        {
            if (module != "ArticleSelector" || !IsIpcOrPanel(forDevice)) { return true; }
            
            // A new model is built on each call from the three injected services and pointed at
            // the device. The catalog factory's HasArticles becomes the result, so a panel or IPC
            // with no selectable articles hides the selector.
            var vm = new ArticleSelectorModel(new ArticleSelectorMetaInfos
            {
                ProductService = _productService,
                GroupService = _groupService,
                SolutionGraph = _graph
            });
            vm.CurrentDevice = forDevice;
            return vm.GetCatalogFactory().HasArticles;
        }

        private static bool IsIpcOrPanel(Device device)
        {
            // A device type listed under either DeviceTypes.Panel.All or DeviceTypes.Ipc.All
            // counts.
            return DeviceTypes.Panel.All.Contains(device.DeviceTypeId) || DeviceTypes.Ipc.All.Contains(device.DeviceTypeId);
        }
    }
}
