// OrderListContentModel: the order list's view of the solution for its dialogs: the selector tree (solution, projects,
// devices, articles), the solution's name, whether the drive-train export and the slot list are offered (missing from
// the first commit; written from the footer, export, EEO and manufacturer dialogs that use it).
using Cyravex.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.SolutionGraphAbstraction;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model
{
    public class OrderListContentModel
    {
        private readonly ISolutionGraph _graph;
        private readonly OrderListModernModel _model;
        private readonly IEquipmentIdentifierService _identifierService;
        private readonly IProductService _productService;

        public OrderListContentModel(ISolutionGraph graph, OrderListModernModel model, IEquipmentIdentifierService identifierService, IProductService productService)
        {
            _graph = graph;
            _model = model;
            _identifierService = identifierService;
            _productService = productService;
        }

        public string SolutionName => _graph.GetSolution()?.Name;

        /// <summary>
        /// The solution with its projects, their devices and the devices' articles.
        /// </summary>
        public OrderListSelectorItem GetSelectorRoot()
        {
            var solution = _graph.GetSolution();
            return solution == null ? null : CreateProjectItem(solution, item => true);
        }

        /// <summary>
        /// The same tree with only the articles that can be ordered (those an extended exchange option applies to).
        /// </summary>
        public OrderListSelectorItem GetEeoSelectorRoot()
        {
            var solution = _graph.GetSolution();
            return solution == null ? null : CreateProjectItem(solution, item => item.IsOrderable());
        }

        /// <summary>
        /// The drive-train export is offered while its feature is enabled and the solution holds a drive train.
        /// </summary>
        public bool CanExportDriveTrain()
        {
            if (_model.FeatureService?.GetMode(DriveTrainExportFeature.Instance) != DriveTrainExportFeature.EnabledMode)
            {
                return false;
            }

            return GetSelectorRoot()?.Children.DepthFlatten(item => item.Children).Any(item => item.IsDriveTrain) ?? false;
        }

        public bool HasSlotList()
        {
            return new SlotListFactory(_identifierService).HasSlotList(_model.GetConfiguredDevices(), _graph, _productService);
        }

        private OrderListSelectorItem CreateProjectItem(Project project, System.Func<OrderListSelectorItem, bool> articleFilter)
        {
            var children = _graph.GetProjects(project).Select(subProject => CreateProjectItem(subProject, articleFilter))
                .Concat(ProjectHelper.GetDevices(_graph, project, true).Select(device => CreateDeviceItem(device, articleFilter)))
                .ToList();
            return CreateItem(project, children);
        }

        private OrderListSelectorItem CreateDeviceItem(Device device, System.Func<OrderListSelectorItem, bool> articleFilter)
        {
            var articles = device.GetArticlesAll<Article>(_graph)
                .Select(article => CreateItem(article, Enumerable.Empty<OrderListSelectorItem>()))
                .Where(articleFilter)
                .ToList();
            return CreateItem(device, articles);
        }

        private OrderListSelectorItem CreateItem(Identifiable item, IEnumerable<OrderListSelectorItem> children)
        {
            return new OrderListSelectorItem(item, _model.DriveTrainService, _model.PluginRepository, _model.ProductDataSource, _productService, _model.LocaleText, _graph, children);
        }
    }
}
