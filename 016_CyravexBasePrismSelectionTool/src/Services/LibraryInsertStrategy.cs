/*
 * Prepares graphs that are inserted into the library graph. After the base adjustment of the
 * clone, it removes order-delta and network nodes and turns each Solution node into a Project that
 * keeps the solution's properties and outgoing edges. It then stamps every Device and
 * ExtensibleGroup with the app version read once in the constructor. For targeting, projects and
 * devices go to the library graph's solution node, and anything else gets no target.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Settings;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using System;
using System.Linq;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    class LibraryInsertStrategy : SolutionGraphInsertStrategy
    {
        /// <summary>
        /// Property key under which the app version is written onto devices and extensible groups.
        /// </summary>
        public const string LibraryVersionKey = "LibraryVersion";

        private readonly string _version;

        public LibraryInsertStrategy(ISolutionGraph graph, IStateMachineClientBusiness? stateMachine, IAppSettings appSettings) : base(graph, stateMachine)
        {
            _version = appSettings.AppVersion;
        }

        /// <summary>
        /// Steps run in a fixed order: base adjustment, removal of order deltas and networks,
        /// Solution-to-Project conversion, then versioning. Network nodes are therefore already
        /// gone when each device's network properties are reset.
        /// </summary>
        protected override void AdjustClonedGraph(IGraph graph)
        {
            base.AdjustClonedGraph(graph);

            // Cleanup
            var orderDeltas = graph.Nodes.OfType<OrderDelta>().ToList();
            graph.RemoveNodes(orderDeltas);

            var networks = graph.Nodes.OfType<Network>().ToList();
            graph.RemoveNodes(networks);

            // Convert old solutions to projects
            var solutions = graph.Nodes.OfType<Solution>().ToList();
            foreach (var solution in solutions)
            {
                // Configuration option and article containers directly below the solution are
                // dropped, not moved to the new project.
                var configs = graph.GetOutgoingEdges(solution).Select(e => e.Target).OfType<ConfigurationOptionContainer>().ToList();
                graph.RemoveNodes(configs);

                var articles = graph.GetOutgoingEdges(solution).Select(e => e.Target).OfType<ArticleContainer>().ToList();
                graph.RemoveNodes(articles);

                var newProject = SolutionFactory.CreateProject(solution.Name);
                solution.CopyPropertiesTo(newProject);
                // Type is assigned after CopyPropertiesTo, so a type copied from the solution
                // cannot remain on the project.
                newProject.Type = nameof(Project);

                // Edges are collected into a list before the solution is removed, so they can be
                // re-pointed to the new project afterwards; only outgoing edges are carried over.
                var outgoings = graph.GetOutgoingEdges(solution).ToList();
                graph.UncheckedRemoveNode(solution);
                graph.AddNode(newProject);

                foreach (var edge in outgoings)
                {
                    edge.Source = newProject;
                }
            }


            // Give library set a version
            var list = graph.Nodes.OfType<Device>().ToList();
            foreach (var device in list)
            {
                device.SetProperty(LibraryVersionKey, _version);
                // The cast requires the cloned graph to be an ISolutionGraph, otherwise it throws;
                // the out result is discarded.
                BusinessCommandHelper.ResetAllNetworkProperties((ISolutionGraph)graph, device, out _);
            }

            foreach (var device in graph.Nodes.OfType<ExtensibleGroup>())
            {
                device.SetProperty(LibraryVersionKey, _version);
            }
        }

        /// <summary>
        /// Null and any type other than Project or Device yield null.
        /// </summary>
        public override object? GetTarget(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            if ((obj is Project) || (obj is Device))
            {
                return Graph.GetSolution();
            }
            return null;
        }
    }
}
