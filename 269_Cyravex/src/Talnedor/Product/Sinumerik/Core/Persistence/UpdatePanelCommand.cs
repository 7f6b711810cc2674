/*
 * Brings a device's panel selection in the solution graph into line with a PanelModel: either a
 * panel article with its accessories, or, when the model has no panel Mlfb, loose accessories
 * under an "OtherPanels" container. CheckExecuteParameter compares the current "Panels" container
 * with the model and reports whether anything differs. ExecuteWithoutTransaction then drops any
 * "ControlPanels" container, gets or creates "Panels" and passes it to CreateOrChangePanel.
 * Accessories are grouped by Mlfb and their counts summed on both sides, so duplicate model
 * entries become one article. The graph, product service and messenger given to the constructor
 * are stored in inherited properties used throughout.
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
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model;
using Cyravex.Messaging;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class UpdatePanelCommand : UpdateCommandBase
    {
        private readonly PanelModel _newModel;

        public UpdatePanelCommand(Device device, PanelModel newModel, ISolutionGraph solutionGraph, ISolutionGraphAppComponent solutionGraphAppComponent, IProductService productService, IMessenger messenger) : base(device)
        {
            SolutionGraph = solutionGraph;
            SolutionGraphAppComponent = solutionGraphAppComponent;
            ProductService = productService;
            Messenger = messenger;
            _newModel = newModel;
        }

        protected override string CommandActionContext
        {
            get { return "Sinumerik.UpdatePanel"; }
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Returns true when an update is needed: no "Panels" container, no panel article, a
        /// different panel Mlfb, or different accessory totals. Only the first direct child article
        /// is taken as the panel.
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
        {
            if (!CanExecuteInternal(parameter))
            {
                return false;
            }

            ArticleContainer panelsContainer = GetContainer("Panels");
            if (panelsContainer == null) return true;

            Article panel = SolutionGraph.GetDirectChildren<Article>(panelsContainer).FirstOrDefault();
            if (panel == null) return true;

            // A model with a null Mlfb differs from any existing panel, so it always counts as a
            // change here.
            if (panel.Mlfb != _newModel.Mlfb) return true;

            IEnumerable<KeyValuePair<string, int>> existingOptions = SolutionGraph.GetDirectChildren<Article>(panel).GroupBy(a => a.Mlfb).Select(g => new KeyValuePair<string, int>(g.Key, g.Sum(a => a.ProposedOrderQuantity)));
            // Both sides are sorted by Mlfb so SequenceEqual compares totals per key. Example:
            // existing A with quantity 2 against model entries A(1) and A(1) gives [A,2] on both
            // sides, so the result is false and no update is needed.
            return !existingOptions.OrderBy(k => k.Key).SequenceEqual(_newModel.Accessories.GroupBy(a => a.Mlfb).Select(g => new KeyValuePair<string, int>(g.Key, g.Sum(a => a.Count))).OrderBy(k => k.Key));
        }

        /// <summary>
        /// Only the group's key is used; the summed count is passed separately by the caller.
        /// </summary>
        private Article CreateAccessory(IGrouping<string, PanelAccessoryModel> accessory, int count)
        {
            Article accessoryArticle = SolutionProductHelper.CreateArticle(accessory.Key, ProductService, Device.DeviceTypeId);
            accessoryArticle.ProposedOrderQuantity = count;
            accessoryArticle.IsOrder = Device.IsOrder;
            return accessoryArticle;
        }

        private void CreateOrChangePanel(ArticleContainer container)
        {
            List<Article> articles = SolutionGraph.GetDirectChildren<Article>(container).ToList();
            // Every direct article with another Mlfb is removed, so a null model Mlfb clears all
            // panel articles from the container.
            IEnumerable<Article> articlesToRemove = articles.Where(a => a.Mlfb != _newModel.Mlfb);
            SolutionGraph.Remove(articlesToRemove);

            List<ArticleContainer> containers = SolutionGraph.GetDirectChildren<ArticleContainer>(container).ToList();
            // Child containers are kept only if their Id equals the model's ContainerId, which
            // lets an existing "OtherPanels" container survive and be reused below.
            IEnumerable<ArticleContainer> containersToRemove = containers.Where(a => a.Id != _newModel.ContainerId);

            SolutionGraph.Remove(containersToRemove);

            if (_newModel.Mlfb != null)
            {
                // The lookup uses the list read before removal, which is safe because only
                // non-matching articles were removed.
                Article panel = articles.FirstOrDefault(a => a.Mlfb == _newModel.Mlfb);
                if (panel == null)
                {
                    panel = CreatePanel();
                    ArticleContainerHelper.AddArticles(SolutionGraph, container, new[] { panel }, true);
                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(panel, SolutionGraph, ProductService);
                }

                List<Article> accessories = SolutionGraph.GetDirectChildren<Article>(panel).ToList();
                // Accessories whose Mlfb is absent from the model are removed. The loop below only
                // looks up model keys, so those removed entries are never reused.
                IEnumerable<Article> accessoriesToRemove = accessories.Where(a => _newModel.Accessories.All(b => b.Mlfb != a.Mlfb));

                SolutionGraph.Remove(accessoriesToRemove);


                foreach (var accessory in _newModel.Accessories.GroupBy(a => a.Mlfb))
                {
                    int count = accessory.Sum(a => a.Count);

                    Article accessoryArticle = accessories.FirstOrDefault(a => a.Mlfb == accessory.Key);
                    if (accessoryArticle == null)
                    {
                        accessoryArticle = CreateAccessory(accessory, count);
                        panel.Add(accessoryArticle, SolutionGraph);
                    }
                    else accessoryArticle.ProposedOrderQuantity = count;

                    // Network interfaces and ports are applied to new and existing accessories
                    // alike.
                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessoryArticle, SolutionGraph, ProductService);
                }
            }
            else if (_newModel.Accessories.Any())
            {
                ArticleContainer otherPanelsContainer = containers.FirstOrDefault(a => a.Id == _newModel.ContainerId);
                if (otherPanelsContainer == null)
                {
                    // Created only when the model's ContainerId matched no kept container.
                    otherPanelsContainer = ArticleContainerHelper.CreateArticleContainer(SolutionGraph, container, "OtherPanels");
                }


                List<Article> otherPanelsPanel = SolutionGraph.GetDirectChildren<Article>(otherPanelsContainer).ToList();
                IEnumerable<Article> otherPanelAccessoriesToRemove = otherPanelsPanel.Where(a => _newModel.Accessories.All(b => b.Mlfb != a.Mlfb));

                SolutionGraph.Remove(otherPanelAccessoriesToRemove);


                foreach (var accessory in _newModel.Accessories.GroupBy(a => a.Mlfb))
                {
                    int count = accessory.Sum(a => a.Count);

                    Article accessoryArticle = otherPanelsPanel.FirstOrDefault(a => a.Mlfb == accessory.Key);
                    if (accessoryArticle == null)
                    {
                        accessoryArticle = CreateAccessory(accessory, count);
                        ArticleContainerHelper.AddArticles(SolutionGraph, otherPanelsContainer, new[] { accessoryArticle }, true);
                    }
                    else accessoryArticle.ProposedOrderQuantity = count;

                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessoryArticle, SolutionGraph, ProductService);
                }
            }
        }

        private Article CreatePanel()
        {
            Article panel = SolutionProductHelper.CreateArticle(_newModel.Mlfb, ProductService, Device.DeviceTypeId);
            panel.IsOrder = Device.IsOrder;
            return panel;
        }

        public override void ExecuteWithoutTransaction()
        {
            // Any "ControlPanels" container is removed before the "Panels" container is filled.
            ArticleContainer controlPanelsContainer = GetContainer("ControlPanels");
            if (controlPanelsContainer != null)
            {
                SolutionGraph.Remove(controlPanelsContainer);
            }

            ArticleContainer panelsContainer = GetOrCreateContainer("Panels");
            CreateOrChangePanel(panelsContainer);
        }
    }
}
