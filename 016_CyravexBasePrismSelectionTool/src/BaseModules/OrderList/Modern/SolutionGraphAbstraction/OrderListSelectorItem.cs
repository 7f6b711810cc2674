/*
 * Wraps one solution-graph item for the order list, and computes its display name, sort key and
 * type flags once at construction. Devices that form a drive train get a fixed text name and the
 * type id "OtherDevice". Other devices get their short type text appended. Child wrappers are
 * supplied by the caller, and project-level answers for article count and order state aggregate
 * them recursively. Order flags, orderability and manufacturer selection are read from or written
 * to the wrapped item's properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using GraphArticleContainer = Cyravex.Business.SelectionTool.Model.GraphProperties.ArticleContainer;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.SolutionGraphAbstraction
{
    public class OrderListSelectorItem
    {
        private readonly ISolutionGraph _graph;

        private readonly Identifiable _item;

        public OrderListSelectorItem(Identifiable item, IDriveTrainService driveTrainService, IPluginRepository pluginRepo, IProductServiceDataSource productServiceDataSource, IProductService productService, ITextAppComponent text, ISolutionGraph graph, IEnumerable<OrderListSelectorItem> children)
        {
            _item = item;
            _graph = graph;
            // Children are materialized once, so the recursive aggregations do not enumerate the
            // source again.
            Children = children.ToList();
            Id = item.Id;
            Name = item.Name;
            SortName = CreateNameForSorting(item, text);
            ProductType = (item as Device)?.ProductType;
            OrderNumber = (item as Article)?.Mlfb;
            Type = item.Type;
            if (item is Device device)
            {
                DeviceTypeId = device.DeviceTypeId;
                // Each device triggers a full scan of the graph's drive-train networks.
                var driveTrain = driveTrainService.GetDriveTrain(device, graph);
                if (driveTrain != null)
                {
                    IsDriveTrain = true;
                    DeviceTypeId = "OtherDevice";
                    Name = text.GetText("OrderList.DriveTrain");
                    // The early return skips the device-type suffix for drive trains.
                    return;
                }

                string deviceTypeText = productService.GetTextShort(DeviceTypeId, text.CurrentCulture);
                // A device named "M1" whose short type text is "Motor" is shown as "M1 [Motor]".
                Name = item.Name + " [" + deviceTypeText + "]";
            }
            else if (item is Article article)
            {
                Name = productService.GetArticleText(article.Mlfb, text.CurrentCulture);
            }
            else if (item is ArticleContainer articleContainer)
            {
                bool isPluginArticleContainer = pluginRepo.IsPluginArticleContainer(articleContainer);

                // Plugin containers get their text from the data source; all other containers use
                // their container type as a text key.
                Name = isPluginArticleContainer ? productServiceDataSource.GetArticleContainterText(articleContainer, text.CurrentCulture) : text.GetText(articleContainer.ContainerType);
            }
        }

        /// <summary>
        /// Wenn es sich beim Item um einen ArticleContainer handelt, wird der ContainerType zurückgegeben (sonst null)
        /// </summary>
        public string ArticleContainerType => (_item as ArticleContainer)?.ContainerType;

        public IEnumerable<OrderListSelectorItem> Children { get; }

        public string DeviceTypeId { get; }

        /// <summary>
        /// Gibt an, ob das Item ein ArticleContainer ist
        /// </summary>
        public bool IsArticleContainer => _item is ArticleContainer;

        /// <summary>
        /// Gibt an, ob das Item ein Device ist
        /// </summary>
        public bool IsDevice => _item is Device;

        /// <summary>
        /// Gibt an, ob das Item ein Projekt ist
        /// </summary>
        public bool IsProject => _item is ExtensibleGroup || _item is Solution || _item is Project;

        public bool IsArticle => _item is Article;

        /// <summary>
        /// Gibt an, ob das Device einen Antriebsstrang darstellt
        /// </summary>
        public bool IsDriveTrain { get; }

        public string Name { get; }

        public string Id { get; }

        public string Type { get; }

        public string SortName { get; }

        public string ProductType { get; }

        public string OrderNumber { get; set; }

        public int ArticleCount()
        {
            if (_item is Project)
            {
                // A project sums its children's counts recursively, so a project with no children
                // gives 0.
                return Children.Select(child => child.ArticleCount()).DefaultIfEmpty(0).Sum();
            }

            if (_item is Device deviceItem)
            {
                return deviceItem.GetArticlesAll<Article>(_graph).Count();
            }

            // Containers whose type appears in the graph container type list count as 0; only
            // other container types count their articles.
            if (_item is ArticleContainer container && !GraphArticleContainer.ContainerTypes.All().Contains(container.ContainerType))
            {
                return ArticleContainerHelper.GetArticles<Article>(_graph, container, false).Count();
            }

            return 0;
        }

        /// <summary>
        /// Gibt die Daten zum Ändern des IsOrderProperties
        /// </summary>
        public UpdateBusinessObjectProperty ChangeIsOrderPropertyData(bool isOrder)
        {
            string isOrderPropertyName = "IsOrder";
            return new UpdateBusinessObjectProperty(_item, isOrderPropertyName, isOrder);
        }

        public Article GetArticle()
        {
            return _item as Article;
        }

        private static string CreateNameForSorting(Identifiable item, ITextAppComponent text)
        {
            int elementTypeSort;
            if (item is Device)
            {
                // The numeric prefix sorts devices (2) before projects (3) before everything else
                // (9); a device "Pump" gets the key "2#####Pump".
                elementTypeSort = 2;
            }
            else if (item is Project)
            {
                elementTypeSort = 3;
            }
            else
            {
                elementTypeSort = 9;
            }

            string name;
            if (item is ArticleContainer articleContainer)
            {
                name = text.GetText(articleContainer.ContainerType);
            }
            else
            {
                name = item?.Name;
            }

            return elementTypeSort + "#####" + name;
        }

        public bool IsOrder()
        {
            if (_item is Project)
            {
                // A project counts as ordered only if every child is; a project with no children
                // yields true.
                return Children.All(child => child.IsOrder());
            }

            if (_item is Device)
            {
                return (_item as Device).IsOrder;
            }

            if (_item is ArticleContainer)
            {
                return (_item as ArticleContainer).IsOrder;
            }

            // Articles and any other item types always report false.
            return false;
        }

        public bool IsOrderable()
        {
            // An item is orderable unless its "NotOrderable" key reads true.
            return !_item.GetKeyValueAsBool("NotOrderable");
        }

        public string GetManufacturerSelection()
        {
            return _item.GetProperty("ManufacturerSelection") as string;
        }

        public void SaveManufacturerSelection(IEnumerable<ManufacturerSelection> children)
        {
            // Each selected entry is written as "Name|Value;", so two selections give "A|x;B|y;";
            // unselected entries are skipped, and an empty string is stored when none are
            // selected.
            StringBuilder builder = new StringBuilder();
            foreach (var child in children)
            {
                if (child.Selected != null)
                {
                    builder.Append(child.ManufacturerInfo.Name);
                    builder.Append("|");
                    builder.Append(child.Selected.Value);
                    builder.Append(";");
                }
            }

            _item.SetProperty("ManufacturerSelection", builder.ToString(), true);
        }

        public bool PropagatesSelection()
        {
            // Only projects propagate a selection to their children.
            return _item is Project;
        }
    }
}
