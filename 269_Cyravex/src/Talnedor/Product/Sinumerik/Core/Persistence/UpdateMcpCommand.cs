/*
 * Keeps the "ControlPanels" article container in step with a ControlPanelModel. Each model item
 * maps to one panel article, tied to it by the article's "ControlPanelItemId" property. Each
 * item's accessories become child articles of that panel, one per code, with the counts summed
 * into ProposedOrderQuantity. CheckExecuteParameter compares the graph with the model and returns
 * false only when the codes, ids and accessory totals all match. ExecuteWithoutTransaction gets or
 * creates the container, then CreateOrChangeMcp removes stale articles, creates missing ones and
 * updates quantities.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class UpdateMcpCommand : UpdateCommandBase
    {
        private readonly ControlPanelModel _model;

        public UpdateMcpCommand(Device device, ControlPanelModel model, ISolutionGraph solutionGraph,
            ISolutionGraphAppComponent solutionGraphAppComponent, IProductService productService,
            IMessenger messenger) : base(device)
        {
            SolutionGraph = solutionGraph;
            SolutionGraphAppComponent = solutionGraphAppComponent;
            ProductService = productService;
            Messenger = messenger;

            _model = model;
        }

        protected override string CommandActionContext => "Sinumerik.UpdateMCP";

        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            if (!CanExecuteInternal(parameter)) return false;

            var container = GetContainer("ControlPanels");
            // A missing container counts as a difference, even when the model has no items.
            if (container == null) return true;

            var mcpList = SolutionGraph.GetDirectChildren<Article>(container)
                .ToList();

            // An empty container also counts as a difference, even if the model is empty too.
            if (!mcpList.Any()) return true;

            // Both code lists are sorted so that order does not matter, while duplicates still
            // count. For example, two items with the same code need two panel articles with that
            // code.
            var panelList = _model.Items.Select(x => x.Mlfb)
                .OrderBy(a => a)
                .ToList();

            var mcpListCompare = mcpList.Select(x => x.Mlfb)
                .OrderBy(a => a);

            if (!panelList.SequenceEqual(mcpListCompare)) return true;

            foreach (var mcp in mcpList)
            {
                // Groups the panel's child articles by code and sums their quantities, sorted by
                // code. For example, children A(2), A(1) and B(1) give [(A,3),(B,1)], which
                // SequenceEqual compares by key and value.
                var accessoryList = SolutionGraph.GetDirectChildren<Article>(mcp)
                    .GroupBy(a => a.Mlfb)
                    .Select(g => new KeyValuePair<string, int>(g.Key, g.Sum(a => a.ProposedOrderQuantity)))
                    .OrderBy(k => k.Key);

                // If no item's Id matches the article's stored id, that counts as a difference. That
                // can happen when the codes match but the ids differ, for example after an item is
                // replaced by another item with the same code.
                var panelItem = _model.Items.FirstOrDefault(i => i.Id.ToString() == mcp.GetProperty("ControlPanelItemId")?.ToString());
                if (panelItem == null) return true;

                var compareAccessoryList = panelItem.Accessories
                    .GroupBy(a => a.Mlfb)
                    .Select(g => new KeyValuePair<string, int>(g.Key, g.Sum(a => a.Count)))
                    .OrderBy(k => k.Key);

                // Any accessory code or total that differs from the graph makes the check report a
                // change.
                if (!compareAccessoryList.SequenceEqual(accessoryList))
                    return true;
            }

            // Reached only when every panel article matched an item and its accessory totals.
            return false;
        }

        private void CreateOrChangeMcp(ArticleContainer container)
        {
            var articleList = SolutionGraph.GetDirectChildren<Article>(container)
                .ToList();

            // Articles whose stored id matches no model item are removed. articleList was built
            // beforehand with ToList, so it still holds them afterwards, but they can never match
            // an item id below.
            var removeableArticles = articleList.Where(a =>
                _model.Items.All(x => x.Id.ToString() != a.GetProperty("ControlPanelItemId")?.ToString()));

            SolutionGraph.Remove(removeableArticles);

            // With no items left in the model, the container stays empty after the removal.
            if (!_model.Items.Any()) return;

            foreach (var item in _model.Items)
            {
                // Matching is by stored item id, not by code, so an item replaced by another with
                // the same code gets a new article.
                var mcp = articleList.FirstOrDefault(a => a.GetProperty("ControlPanelItemId")?.ToString() == item.Id.ToString());

                if (mcp == null)
                {
                    // A new panel article takes the device type and order flag, is added to the
                    // container, and only then gets its network interfaces and ports.
                    mcp = SolutionProductHelper.CreateArticle(item.Mlfb, ProductService, Device.DeviceTypeId);
                    mcp.IsOrder = Device.IsOrder;

                    ArticleContainerHelper.AddArticles(SolutionGraph, container, new[] { mcp }, true);
                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(mcp, SolutionGraph, ProductService);
                }

                // The id is written on existing articles as well, so a later CheckExecuteParameter
                // can pair this article with its item.
                mcp.SetProperty("ControlPanelItemId", item.Id.ToString());

                var currentAccessories = SolutionGraph.GetDirectChildren<Article>(mcp)
                    .ToList();

                // Child articles whose code no longer appears among the item's accessories are
                // removed.
                var removeableAccessories = currentAccessories.Where(a => item.Accessories.All(b => b.Mlfb != a.Mlfb));

                SolutionGraph.Remove(removeableAccessories);

                var accessories = item.Accessories.GroupBy(a => a.Mlfb);

                foreach (var accessory in accessories)
                {
                    // Duplicate accessory entries are merged. For example, counts 1 and 2 for one
                    // code give a quantity of 3 on a single article.
                    var count = accessory.Sum(a => a.Count);

                    var accessoryArticle = currentAccessories.FirstOrDefault(a => a.Mlfb == accessory.Key);

                    if (accessoryArticle == null)
                    {
                        accessoryArticle = SolutionProductHelper.CreateArticle(accessory.Key, ProductService, Device.DeviceTypeId);
                        accessoryArticle.ProposedOrderQuantity = count;
                        accessoryArticle.IsOrder = Device.IsOrder;

                        mcp.Add(accessoryArticle, SolutionGraph);
                        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessoryArticle, SolutionGraph, ProductService);
                    }
                    else
                    {
                        // An existing accessory article keeps its identity, and only its quantity
                        // is overwritten.
                        accessoryArticle.ProposedOrderQuantity = count;
                    }
                }
            }
        }

        public override void ExecuteWithoutTransaction()
        {
            // Unlike the check, which uses GetContainer and treats a missing container as a
            // change, execution creates the container when it is absent.
            var container = GetOrCreateContainer("ControlPanels");
            CreateOrChangeMcp(container);
        }
    }
}
