namespace Cyravex.Business.SelectionTool.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Collections;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Graph;

    public class SolutionGraphHelper
    {
        #region Properties

        /// <summary>
        /// The ranking from the most upper identifier to the lowest identifier. This ranking is used to see which identifier
        /// is higher ranked and must not be deleted if the childs must be deleted.
        /// </summary> 
        public static IEnumerable<KeyValuePair<Type, IdentifiableRank>> IdentifiableRanking
        {
            get
            {
                yield return new KeyValuePair<Type, IdentifiableRank>(typeof(Solution), IdentifiableRank.Solution);
                yield return new KeyValuePair<Type, IdentifiableRank>(typeof(Project), IdentifiableRank.Project);
                yield return new KeyValuePair<Type, IdentifiableRank>(typeof(Device), IdentifiableRank.Device);
                yield return new KeyValuePair<Type, IdentifiableRank>(typeof(OrderDelta), IdentifiableRank.OrderDelta);
                yield return new KeyValuePair<Type, IdentifiableRank>(typeof(Rack), IdentifiableRank.Rack);
                yield return new KeyValuePair<Type, IdentifiableRank>(typeof(Module), IdentifiableRank.Module);
                yield return new KeyValuePair<Type, IdentifiableRank>(typeof(Accessory), IdentifiableRank.Accessory);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tests the solution for plugin devices.
        /// </summary>
        /// <param name="graph">The solution graph, which should be tested.</param>
        /// <returns><c>true</c> if the solution contains a plugin device; otherwise, <c>false</c></returns>
        public static bool ContainsPluginDevices(ISolutionGraph graph)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            return graph.GetDevices().Any(item => item.IsPluginDevice());
        }

        public static void ChangedBusinessId(ISolutionGraph graph, Identifiable identifiable, string newId)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (null == identifiable)
            {
                throw new ArgumentNullException("identifiable");
            }

            if (string.IsNullOrEmpty(newId))
            {
                throw new ArgumentNullException("newId");
            }

            // No change
            if (identifiable.Id == newId)
            {
                return;
            }

            // Graph change id with a new id
            graph.ChangeId(identifiable, newId);
        }

        /// <summary>
        /// Gets a clone of the graph.
        /// </summary>
        public static ISolutionGraph CloneGraph(ISolutionGraph graph)
        {
            var graphFactory = new SolutionGraphFactory();

            IGraph subGraph = graphFactory.CreateGraph();
            // The flag is set before cloning, so change notifications are already on while the
            // clone is being filled.
            subGraph.RaiseAggregatesObjectChanged = true;

            new Cyravex.Graph.GraphFactory().CloneGraph(graph, subGraph);

            return (ISolutionGraph)subGraph;
        }

        /// <summary>
        /// Gets the anonymized clone of the graph.
        /// </summary>
        public static ISolutionGraph CloneGraphAnonymized(ISolutionGraph graph)
        {
            // Anonymization is applied to the copy only; the graph passed in is left unchanged.
            ISolutionGraph clone = CloneGraph(graph);
            clone.AnonymizeGraph();
            return clone;
        }

        /// <summary>
        /// Creates an subgraph of the passed graph starting at the identifiable.
        /// </summary>
        /// <param name="solutionGraph">Graph to generate the subgraph for</param>
        /// <param name="identifiable">The identifiable to start from for building the subgraph.</param>
        public static ISolutionGraph CreateSubGraph(ISolutionGraph solutionGraph, Identifiable identifiable)
        {
            ISolutionGraph subGraph = SolutionFactory.CreateGraph();
            // Passing -1 cast to AggregationType is a value outside the named members. The
            // subgraph is built only from edges leaving the start node.
            new Cyravex.Graph.GraphFactory().CreateSubGraphFromOutgoingEdges(solutionGraph, subGraph, identifiable, unchecked((AggregationType)(-1)), null);

            // Network nodes reached from the start are kept only when the cut starts at a network
            // itself.
            if (!(identifiable is Network.Network))
            {
                subGraph.RemoveNodes(subGraph.GetIdentifiables<Network.Network>().Distinct());
            }

            // This runs after the networks are removed, because removing them leaves edges whose
            // source or target is gone. ToList takes a snapshot before the graph is changed.
            var edgesToRemove = subGraph.GetIdentifiableAssociations<IdentifiableAssociation>().Where(edge => IsDanglingEdge(subGraph, edge)).ToList();
            subGraph.RemoveEdges(edgesToRemove);
            return subGraph;
        }

        /// <summary>
        /// Gets the identifiable ranking for the specified type. All identifiables have a definded ranking. This ranking is used to
        /// see which identifiable is higher ranked and must not be deleted if the childs must be deleted.
        /// </summary>
        public static IdentifiableRank GetIdentifiableRanking<T>() where T : Identifiable
        {
            Type identifiableType = typeof(T);
            // First throws InvalidOperationException when T is not listed in IdentifiableRanking.
            return IdentifiableRanking.First(r => r.Key == identifiableType).Value;
        }

        /// <summary>
        /// Gets the identifiable ranking for the specified type. All identifiables have a definded ranking. This ranking is used to
        /// see which identifiable is higher ranked and must not be deleted if the childs must be deleted.
        /// </summary>
        public static IdentifiableRank GetIdentifiableRanking(Identifiable identifiable)
        {
            if (null == identifiable)
            {
                throw new ArgumentNullException("identifiable");
            }

            // GetType returns the runtime type, so a derived class of a ranked type has no ranking
            // and makes First throw.
            Type identifiableType = identifiable.GetType();
            return IdentifiableRanking.First(r => r.Key == identifiableType).Value;
        }

        /// <summary>
        /// Gets a chain of identifiables representing the identifiable parents in the tree until the child. Use this to check chains
        /// in solution definition to identify usage inside subtree of solution graph
        /// </summary>
        public static IEnumerable<Identifiable> GetSolutionTree(ISolutionGraph solutionGraph, Identifiable child)
        {
            if (solutionGraph == null)
            {
                throw new ArgumentNullException("solutionGraph");
            }

            if (null == child)
            {
                throw new ArgumentNullException("child");
            }

            List<Identifiable> resultChain = new List<Identifiable>();

            Identifiable parent = child;
            // The walk starts at the child and stops when GetParent returns null. After Reverse
            // the top-most ancestor comes first and the child last.
            while (null != parent)
            {
                resultChain.Add(parent);
                parent = solutionGraph.GetParent(parent);
            }

            resultChain.Reverse();
            return resultChain;
        }

        /// <summary>
        /// Tests, if the current graph contains articles in the shopping cart.
        /// </summary>
        /// <returns><c>true</c> if the graph contains an article; otherwise, <c>false</c></returns>
        public static bool HasArticlesInCart(ISolutionGraph graph)
        {
            // OrderDelta is returned as an Article, but it is not counted as a cart item.
            return graph.GetIdentifiables<Article>().Any(a => !(a is OrderDelta));
        }

        private static bool IsDanglingEdge(ISolutionGraph subGraph, IdentifiableAssociation edge)
        {
            return !subGraph.ExistsIdentifiable(edge.Source) || !subGraph.ExistsIdentifiable(edge.Target);
        }

        /// <summary>
        /// Tests if graph is empty
        /// </summary>
        public static bool IsEmpty(ISolutionGraph graph)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            // A graph counts as empty when it has no Solution node, even if other nodes exist.
            return null == graph.GetSolution();
        }

        /// <summary>
        /// Tests if the specified identifiable is an article with the flag "order only".
        /// </summary>
        /// <param name="identifiable">The identifiable, which should be tested.</param>
        public static bool IsOrderOnly(IIdentifiable<string> identifiable)
        {
            Article article = identifiable as Article;
            if (null == article)
            {
                return false;
            }

            // A missing OrderOnly property is passed to IsTruthy, and any identifiable that is not
            // an Article is never order-only.
            return (article["OrderOnly"]).IsTruthy();
        }

        /// <summary>
        /// Removes the specified identifiable from the graph.
        /// </summary>
        /// <param name="graph">The graph, where the identifiable will be removed</param>
        /// <param name="identifiable">The identifiable, which should be removed</param>
        /// <param name="throwExceptions">if set to <c>true</c> then exceptions will be thrown if identifiable does not exist</param>
        public static void Remove(ISolutionGraph graph, Identifiable identifiable, bool throwExceptions = true)
        {
            if (null == identifiable)
            {
                throw new ArgumentNullException("identifiable");
            }

            // An identifiable that does not exist is either an error or a silent no-op, depending
            // on throwExceptions.
            if (!graph.Exists(identifiable))
            {
                if (throwExceptions)
                {
                    throw new GraphException("node does not exist");
                }

                return;
            }

            graph.Remove(identifiable);
        }

        public static void Remove(ISolutionGraph graph, IEnumerable<Identifiable> identifiables)
        {
            // The input is copied first because removing nodes can change the sequence it came
            // from. Missing or duplicate entries are skipped without throwing.
            foreach (var identifiable in identifiables.ToList())
            {
                Remove(graph, identifiable, false);
            }
        }

        /// <summary>
        /// This casts to SolutionGraph, so any other ISolutionGraph implementation throws
        /// InvalidCastException.
        /// </summary>
        public static void Remove(ISolutionGraph graph, IdentifiableAssociation association)
        {
            ((SolutionGraph)graph).RemoveEdges(new[] { association });
        }

        public static void Remove(ISolutionGraph graph, IEnumerable<IdentifiableAssociation> associations)
        {
            // The associations are copied first so that removing edges does not change the
            // sequence being enumerated.
            foreach (var association in associations.ToList())
            {
                Remove(graph, association);
            }
        }

        #endregion Methods
    }
}
