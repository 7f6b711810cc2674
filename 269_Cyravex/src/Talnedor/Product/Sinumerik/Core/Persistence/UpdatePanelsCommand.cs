/*
 * Keeps the child articles of the device's "Panels" container in line with the panels held in a
 * PanelsModel. CheckExecuteParameter compares the solution graph with the model and returns true
 * once it finds a difference, false when they match. ExecuteWithoutTransaction gets or creates the
 * container and hands it to CreateOrChangePanels. That method deletes articles for dropped panels,
 * creates articles for new ones and syncs each panel's accessory sub-articles. Panel and article
 * are linked through the ControlPanelItemId property that the update writes onto each article.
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
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class UpdatePanelsCommand : UpdateCommandBase
    {
        readonly PanelsModel _model;

        /// <summary>
        /// Only the device goes to the base constructor; the graph, app component, product service
        /// and messenger are set on inherited members here, and the update code reads SolutionGraph
        /// and ProductService from them.
        /// </summary>
        public UpdatePanelsCommand(Device device, PanelsModel model, ISolutionGraph solutionGraph, ISolutionGraphAppComponent solutionGraphAppComponent, IProductService productService, IMessenger messenger) : base(device)
        {
            SolutionGraph = solutionGraph;
            SolutionGraphAppComponent = solutionGraphAppComponent;
            ProductService = productService;
            Messenger = messenger;
            _model = model;
        }


        protected override string CommandActionContext
        {
            get { return "Sinumerik.UpdatePanels"; }
        }


        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }


        /// <summary>
        /// Returns true when an update is needed; a missing container or an empty one counts as a
        /// difference, even when the model has no panels.
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
        {
            if (!CanExecuteInternal(parameter))
                return false;

            var container = GetContainer("Panels");

            if (container == null)
                return true;

            var articles = SolutionGraph.GetDirectChildren<Article>(container).ToList();

            if (!articles.Any())
                return true;

            var panelIds = _model.Panels.Select(x => x.Mlfb).ToList();
            var articlePanelIds = articles.Select(x => x.Mlfb);

            // Sorting both sides compares the Mlfbs as multisets, so counts matter: panels A, B, A
            // against articles A, B differ and return true.
            if (!panelIds.OrderBy(x => x).SequenceEqual(articlePanelIds.OrderBy(x => x)))
                return true;

            foreach (var article in articles)
            {
                var articleMlfbs = SolutionGraph.GetDirectChildren<Article>(article).Select(x => x.Mlfb);
                // Articles are matched to panels by the ControlPanelItemId property; an article
                // without a matching panel counts as a difference.
                var model = _model.Panels.FirstOrDefault(i => i.Id.ToString() == article.GetProperty("ControlPanelItemId")?.ToString());
                if (model == null)
                    return true;

                // Accessory Mlfbs are compared as sorted lists against the Mlfbs of the article's
                // direct child articles, so an extra, missing or duplicated accessory all count as
                // a difference.
                if (!model.Accessories.OrderBy(k => k).SequenceEqual(articleMlfbs.OrderBy(k => k)))
                    return true;
            }

            // Reached only when every article maps to a panel with matching accessories, so the
            // graph already matches the model.
            return false;
        }

        public override void ExecuteWithoutTransaction()
        {
            var container = GetOrCreateContainer("Panels");
 
            CreateOrChangePanels(container);
        }


        void CreateOrChangePanels(ArticleContainer container)
        {
            var articles = SolutionGraph.GetDirectChildren<Article>(container).ToList();
            
            // Articles are matched to panels by their ControlPanelItemId property, not by
            // Mlfb, so two panels with the same Mlfb stay separate.
            var toDelete = articles
                .Where(a => _model.Panels.All(x => x.Id.ToString() != a.GetProperty("ControlPanelItemId")?.ToString()));
            // Deleted articles stay in the local list, but the loop below cannot match them
            // because their ControlPanelItemId is not in the model.
            SolutionGraph.Remove(toDelete);


            // With no panels left the container has already been emptied and is kept.
            if(!_model.Panels.Any())
                return;

            foreach (var item in _model.Panels)
            {
                var article = articles.FirstOrDefault(a => a.GetProperty("ControlPanelItemId")?.ToString() == item.Id.ToString());
                if (article == null)
                {
                    // A new article is created with the device's type and order flag, placed in
                    // the container, and then given its network interfaces and ports.
                    article = SolutionProductHelper.CreateArticle(item.Mlfb, ProductService, Device.DeviceTypeId);
                    article.IsOrder = Device.IsOrder;
                    ArticleContainerHelper.AddArticles(SolutionGraph, container, new[] { article }, true);
                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
                }
                // Writes the panel Id so the next check and update find this article again; for an
                // existing article it rewrites the same value.
                article.SetProperty("ControlPanelItemId", item.Id.ToString());

                var children = SolutionGraph.GetDirectChildren<Article>(article).ToList();

                // Child articles whose Mlfb is not among the panel's accessories are removed, so
                // dropped accessories disappear.
                var toRemove = children
                    .Where(a => item.Accessories.All(i => i != a.Mlfb));
                SolutionGraph.Remove(toRemove);
                
                foreach (var accessory in item.Accessories)
                {
                    // The lookup uses the list taken before removal, and new sub-articles are not
                    // added to it, so each missing entry in the accessories creates its own
                    // sub-article.
                    var subArticle = children.FirstOrDefault(a => a.Mlfb == accessory);
                    if (subArticle == null)
                    {
                        subArticle = SolutionProductHelper.CreateArticle(accessory, ProductService, Device.DeviceTypeId);
                        subArticle.IsOrder = Device.IsOrder;
                        // Quantity is set to 1 only on new sub-articles; existing ones keep their
                        // quantity.
                        subArticle.ProposedOrderQuantity = 1;
                        article.Add(subArticle, SolutionGraph);
                        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(subArticle, SolutionGraph, ProductService);
                    }
                }
            }
        }
    }
}
