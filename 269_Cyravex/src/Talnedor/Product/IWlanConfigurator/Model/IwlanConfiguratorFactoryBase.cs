using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model
{
    /// <summary>
    /// Base implementation for an IWLAN user selection configurator factory.
    /// </summary>
    internal abstract class IwlanConfiguratorFactoryBase : IUserSelectionConfiguratorFactory
    {
        protected IwlanConfiguratorFactoryBase(ServiceWrapper serviceWrapper, IStateMachineClientBusiness stateMachineClientBusiness)
        {
            // Every concrete factory shares one IwlanModelInitializer built from the given
            // services.
            ModelInitializer = new IwlanModelInitializer(serviceWrapper, stateMachineClientBusiness);
        }

        /// <summary>
        /// Gets a collection of article actions that will be handled by the UserSelectionConfiguratorCore.
        /// </summary>
        public IEnumerable<IArticleAction> ArticleActions { get; protected set; }

        /// <summary>
        /// Gets the name of the root node in the graph structure that is returned by <see cref="CreateRootGraph"/>.
        /// </summary>
        protected abstract string RootNodeName { get; }

        public IModelInitializer ModelInitializer { get; }
        /// <summary>
        /// Gets a collection of triggered actions that will be handled by the UserSelectionConfiguratorCore.
        /// </summary> 
        public IEnumerable<ITriggeredAction> TriggeredActions { get; protected set; }

        /// <summary>
        /// Creates and returns a graph with the structure of the user interface of the configurator
        /// including all pages and compositions.
        /// </summary>
        public IGraph CreateRootGraph()
        {
            IGraph graph = new GraphFactory().CreateGraph();
            // Aggregates raise object-changed events, which the core presumably relies on to
            // notice nested option changes.
            graph.RaiseAggregatesObjectChanged = true;

            // The root composition is named by RootNodeName, and all pages are attached beneath it
            // by CreatePages.
            UserSelectionConfiguratorComposition root = UserSelectionConfiguratorCompositionHelper.AddRoot(graph, RootNodeName);

            CreatePages(graph, root);

            return graph;
        }

        /// <summary>
        /// This method creates the graph structure of the configurator model.
        /// </summary>
        /// <param name="model">the configurator model for which the structure should be created</param>
        /// <param name="root">the element to which all pages should be added as children</param>
        protected abstract void CreatePages(IGraph model, UserSelectionConfiguratorComposition root);
    }
}
