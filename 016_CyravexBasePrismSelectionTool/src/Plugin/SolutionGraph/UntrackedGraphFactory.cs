/*
 * Builds a fresh, standalone solution graph holding one root solution and returns a write accessor
 * over it.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Validate = Cyravex.Plugin.Validate;

using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    public static class UntrackedGraphFactory
    {
        public static IGraph Create()
        {
            var graph = new Business.SelectionTool.Model.SolutionGraph();
            graph.CreateSolution("root");

            var services = PrismGraphAccessorServices.Create(graph);
            
            // The accessor factory comes from the global service locator, so it must be registered
            // before Create is called.
            var accessorFactory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
            return accessorFactory.CreateWriteAccessor(services);
        }
    }
}
