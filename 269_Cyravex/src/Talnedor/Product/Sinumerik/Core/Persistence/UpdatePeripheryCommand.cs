/*
 * Keeps the child articles of the device's "Periphery" container in line with the selected
 * periphery items of a PeripheryModel, including accessory quantities. CheckExecuteParameter
 * returns true as soon as the graph and the selection differ, and false when they match.
 * ExecuteWithoutTransaction gets or creates the container and runs CreateOrChangePeripheryItems.
 * That method deletes articles whose PeripheryItemId is no longer selected, creates articles for
 * new items and syncs accessory sub-articles with summed quantities. Unlike the panels update,
 * each accessory here is a key and quantity pair, and quantities on existing sub-articles are
 * rewritten too.
 */
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using System.Collections.Generic;
using System.Linq;


namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class UpdatePeripheryCommand : UpdateCommandBase
    {
        readonly PeripheryModel _model;

        public UpdatePeripheryCommand(Device device, PeripheryModel model, ISolutionGraph solutionGraph, ISolutionGraphAppComponent solutionGraphAppComponent, IProductService productService, IMessenger messenger) : base(device)
        {
            SolutionGraph = solutionGraph;
            SolutionGraphAppComponent = solutionGraphAppComponent;
            ProductService = productService;
            Messenger = messenger;
            _model = model;
        }


        protected override string CommandActionContext
        {
            get { return "Sinumerik.UpdatePeriphery"; }
        }


        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }


        /// <summary>
        /// A missing or empty container counts as a difference and returns true.
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
        {
            if (!CanExecuteInternal(parameter))
                return false;

            var container = GetContainer("Periphery");

            if (container == null)
                return true;

            var articles = SolutionGraph.GetDirectChildren<Article>(container).ToList();

            if (!articles.Any())
                return true;

            var peripheryIds = _model.SelectedPeripheryAndAccessories.Select(x => x.Mlfb).ToList();
            var articlePeripheryIds = articles.Select(x => x.Mlfb);

            // Sorted comparison of Mlfbs as multisets, so two selected items with the same Mlfb
            // need two articles.
            if (!peripheryIds.OrderBy(a => a).SequenceEqual(articlePeripheryIds.OrderBy(a => a)))
                return true;

            foreach (var periphery in articles)
            {
                // Child articles are grouped by Mlfb with summed quantities, so two children X
                // with quantities 1 and 2 equal one child X with quantity 3.
                var accssoriesDictionary = SolutionGraph.GetDirectChildren<Article>(periphery).GroupBy(x => x.Mlfb).Select(g => new { Mlfb = g.Key, Quantity = g.Sum(a => a.ProposedOrderQuantity) });
                // Articles are matched by PeripheryItemId here, so an article whose Id is not in
                // the selection needs an update, even though its Mlfb is.
                var selectedItem = _model.SelectedPeripheryAndAccessories.FirstOrDefault(i => i.Id.ToString() == periphery.GetProperty("PeripheryItemId")?.ToString());
                if (selectedItem == null)
                    return true;
                // The selection side is grouped the same way: accessories (X,2), (X,1), (Y,1)
                // become X:3 and Y:1, and anonymous types compare by their values.
                var model = selectedItem.Accessories.GroupBy(a => a.Key).Select(g => new { Mlfb = g.Key, Quantity = g.Sum(a => a.Value) });

                if (!model.OrderBy(k => k.Mlfb).SequenceEqual(accssoriesDictionary.OrderBy(k => k.Mlfb)))
                    return true;
            }
            return false;
        }


        public override void ExecuteWithoutTransaction()
        {
            var container = GetOrCreateContainer("Periphery");
            CreateOrChangePeripheryItems(container);
        }

        void CreateOrChangePeripheryItems(ArticleContainer container)
        {
            var articles = SolutionGraph.GetDirectChildren<Article>(container).ToList();

            var toDelete = articles
                .Where(a => _model.SelectedPeripheryAndAccessories.All(x => x.Id.ToString() != a.GetProperty("PeripheryItemId")?.ToString()));
            // Removed articles stay in the local list but cannot match below, because their
            // PeripheryItemId is not in the selection.
            SolutionGraph.Remove(toDelete);


            // With nothing selected the container is left empty.
            if(!_model.SelectedPeripheryAndAccessories.Any())
                return;

            foreach (var item in _model.SelectedPeripheryAndAccessories)
            {
                var article = articles.FirstOrDefault(a => a.GetProperty("PeripheryItemId")?.ToString() == item.Id.ToString());
                if (article == null)
                {
                    article = SolutionProductHelper.CreateArticle(item.Mlfb, ProductService, Device.DeviceTypeId);
 
                    article.IsOrder = Device.IsOrder;

                    ArticleContainerHelper.AddArticles(SolutionGraph, container, new[] { article }, true);

                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
                }
                // Stamps the item Id so later checks and updates find this article by
                // PeripheryItemId.
                article.SetProperty("PeripheryItemId", item.Id.ToString());

                var children = SolutionGraph.GetDirectChildren<Article>(article).ToList();

                // Children whose Mlfb is not a key among the item's accessories are removed.
                var toRemove = children
                    .Where(a => item.Accessories.All(i => i.Key != a.Mlfb));
                SolutionGraph.Remove(toRemove);

                // Grouping by Mlfb merges repeated keys, so one sub-article per Mlfb is created or
                // kept.
                foreach (var accessory in item.Accessories.GroupBy(x => x.Key))
                {
                    // For example (X,2) and (X,1) give a quantity of 3.
                    var proposedOrderQuantity = accessory.Sum(a => a.Value);
                    
                    var subArticle = children.FirstOrDefault(a => a.Mlfb == accessory.Key);
                    if (subArticle == null)
                    {
                        subArticle = SolutionProductHelper.CreateArticle(accessory.Key, ProductService, Device.DeviceTypeId);
                        subArticle.IsOrder = Device.IsOrder;
                        article.Add(subArticle, SolutionGraph);
                        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(subArticle, SolutionGraph, ProductService);
                    }
                    // Set for new and existing sub-articles alike, so changed quantities in the
                    // selection reach the graph.
                    subArticle.ProposedOrderQuantity = proposedOrderQuantity;
                }
            }
        }
    }
}
