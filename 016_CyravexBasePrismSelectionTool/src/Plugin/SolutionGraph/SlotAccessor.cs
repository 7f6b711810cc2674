/*
 * Writable slot accessor that extends the read-only view with property and name changes, logical
 * connections, and plugging or unplugging articles. Plugging by MLFB creates a new model article,
 * adds it to the slot and graph, and attaches its network interfaces and ports. It then returns an
 * accessor for the new article from ArticleAccessorFactory.
 */
using System;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;
using Validate = Cyravex.Plugin.Validate;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    class SlotAccessor : ReadOnlySlotAccessor, ISlot
    {
        readonly ArticleAccessorFactory _articleAccessorFactory;

        public SlotAccessor(IGraphAccessorServices graphServices, Slot slot)
            : base(graphServices, slot)
        {
            _articleAccessorFactory = new ArticleAccessorFactory(graphServices);
        }

        public void RemoveProperty(string key)
        {
            Slot.RemoveProperty(key);
        }

        public void SetProperty(string key, string value)
        {
            Slot.SetProperty(key, value, true);
        }

        public ILogicalConnection LogicalConnectTo(IReadOnlyAccessor target, Guid connectionTypeId,
            ConnectionType type)
        {
            return LogicalConnectionHelper.Connect(this, target, connectionTypeId, type, GraphServices);
        }

        public void SetName(string name)
        {
            Slot.Name = name;
        }

        public void Plug(IArticle article)
        {
            // The plugin-side article is mapped back to its model object by id in the solution
            // graph before plugging.
            var art = GraphServices.SolutionGraph.GetIdentifiable<Business.SelectionTool.Model.Article>(article.Id);
            Slot.Plug(art, GraphServices.SolutionGraph);
        }

        public IArticle Plug(string mlfb, bool isForeignArticle = false)
        {
            // A null or empty MLFB throws before any change is made to the graph.
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentException("Invalid MLFB", "mlfb");
            }

            var rack = Slot.GetRack(GraphServices.SolutionGraph);

            // The new article copies the rack's IsOrder flag.
            var isOrder = rack.IsOrder;

            // When the product service reports the MLFB as an article adapter type, a Module is
            // created; any other result gives a plain Article.
            Business.SelectionTool.Model.Article articleToPlace = GraphServices.ProductService.GetArticleType(mlfb) ==
                                                                   ArticleTypes.ArticleAdapter.ToString()
                ? new Business.SelectionTool.Model.Module(mlfb) { IsOrder = isOrder }
                    as Business.SelectionTool.Model.Article
                : new Business.SelectionTool.Model.Article(mlfb) { IsOrder = isOrder };

            if (isForeignArticle)
            {
                articleToPlace.SetProperty("IsForeignArticle", true, true);
            }            

            Slot.Add(articleToPlace, GraphServices.SolutionGraph);
            // Runs after Slot.Add, so the article is already in the graph when its interfaces and
            // ports are attached.
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(articleToPlace, GraphServices.SolutionGraph, GraphServices.ProductService);

            return _articleAccessorFactory.GetArticleAccessor(articleToPlace);
        }

        public void Unplug()
        {
            Slot.Unplug();
        }
    }
}
