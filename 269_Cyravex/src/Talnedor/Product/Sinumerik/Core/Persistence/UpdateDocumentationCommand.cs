/*
 * Keeps the "Documentation" article container of a device in the solution graph in step with the
 * MLFB list held by a DocumentationModel. CheckExecuteParameter decides whether there is work to
 * do by comparing the container's article MLFBs with the model items. ExecuteWithoutTransaction
 * then gets or creates the container. It removes articles whose MLFB the model no longer lists and
 * adds a new article for each model MLFB that has none. The graph, product service and messenger
 * passed to the constructor are stored in members that these steps read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class UpdateDocumentationCommand : UpdateCommandBase
    {
        public UpdateDocumentationCommand(Device device, DocumentationModel model, ISolutionGraph solutionGraph, ISolutionGraphAppComponent solutionGraphAppComponent, IProductService productService, IMessenger messenger)
            : base(device)
        {
            _model = model;

            SolutionGraph = solutionGraph;
            SolutionGraphAppComponent = solutionGraphAppComponent;
            ProductService = productService;
            Messenger = messenger;
        }

        protected override string CommandActionContext => "Sinumerik.UpdateDocumentation";

        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            // CanExecuteInternal here always returns true, so this guard never stops the check.
            if (!CanExecuteInternal(parameter)) return false;

            var container = GetContainer("Documentation");

            // A missing container counts as a change, so execution can create it.
            if (container == null) return true;

            var articles = SolutionGraph.GetDirectChildren<Article>(container).ToList();

            // An empty container also counts as a change, even when the model is empty too.
            if (!articles.Any()) return true;

            var mlfbs = articles.Select(x => x.Mlfb);

            // Both lists are sorted before comparing, so order is ignored but duplicates count:
            // ["B","A"] against ["A","B"] gives false (nothing to do), while ["A","A"] against
            // ["A"] gives true.
            return !_model.Items.OrderBy(k => k).SequenceEqual(mlfbs.OrderBy(k => k));
        }

        public override void ExecuteWithoutTransaction()
        {
            var container = GetOrCreateContainer("Documentation");

            CreateOrChangeDocumentationItems(container);
        }

        private void CreateOrChangeDocumentationItems(ArticleContainer container)
        {
            var currentArticles = SolutionGraph.GetDirectChildren<Article>(container).ToList();

            // Every article whose MLFB is absent from the model is selected, so an empty model
            // removes all of them.
            var toDelete = currentArticles.Where(a => _model.Items.All(x => x != a.Mlfb));

            SolutionGraph.Remove(toDelete);

            if (!_model.Items.Any()) return;

            foreach (var mlfb in _model.Items)
            {
                // The lookup runs on the list read before removal, so a model MLFB that appears
                // twice but had no article gets two new articles.
                var article = currentArticles.FirstOrDefault(x => x.Mlfb == mlfb);

                if (article == null)
                {
                    article = SolutionProductHelper.CreateArticle(mlfb, ProductService, Device.DeviceTypeId);

                    article.IsOrder = Device.IsOrder;
                    // A new article copies the device's order flag and starts with a proposed
                    // quantity of 1; it is added to the container before its network interfaces
                    // and ports are set.
                    article.ProposedOrderQuantity = 1;

                    ArticleContainerHelper.AddArticles(SolutionGraph, container, new[] { article }, true);

                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
                }
            }
        }

        private readonly DocumentationModel _model;
    }
}
