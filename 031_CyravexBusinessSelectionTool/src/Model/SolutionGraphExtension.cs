/*
 * Extension methods on ISolutionGraph that present its nodes and edges as Identifiable and
 * IdentifiableAssociation objects, offering existence checks, lookups by id, filtered listings and
 * parent/child navigation. Most methods check their arguments, call the graph's own node or edge
 * method, then cast or filter the result. Child queries follow outgoing edges, either
 * breadth-first for every reachable node or one step for direct children, and can drop nodes that
 * SolutionGraphHelper.IsOrderOnly flags. Parent queries use incoming edges or
 * GraphExtensions.GetParent. Cast, OfType and Where are deferred, so any cast error appears only
 * when the result is enumerated.
 */
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Model
{
    public static class SolutionGraphExtension
    {
        public static bool Exists(this ISolutionGraph graph, INode identifiable)
        {
            if (identifiable is null) throw new ArgumentNullException(nameof(identifiable));
            return graph.ExistsNode(identifiable);
        }

        public static bool Exists(this ISolutionGraph graph, Func<Identifiable, bool> predicate)
        {
            if (predicate is null) throw new ArgumentNullException(nameof(predicate));
            // Nodes that are not Identifiable reach the predicate as null through the as-cast, so
            // the predicate has to accept null.
            return graph.Nodes.Any(n => predicate(n as Identifiable));
        }

        public static bool Exists(this ISolutionGraph graph, IdentifiableAssociation association)
        {
            if (association is null) throw new ArgumentNullException(nameof(association));
            return graph.ExistsEdge(association);
        }

        [Obsolete("ExistsEdge verwenden")]
        public static bool ExistsDirectedAssociation(this ISolutionGraph graph, Identifiable source, Identifiable target)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));
            if (target is null) throw new ArgumentNullException(nameof(target));

            // Checks direction: only an edge from source to target counts, not one from target to
            // source.
            return graph.ExistsDirectedEdge(source, target);
        }

        public static IEnumerable<IdentifiableAssociation> GetAssociations(this ISolutionGraph graph, Identifiable a, Identifiable b)
        {
            if (a is null) throw new ArgumentNullException(nameof(a));
            if (b is null) throw new ArgumentNullException(nameof(b));

            // Cast, unlike OfType, throws InvalidCastException during enumeration if any edge
            // between a and b is not an IdentifiableAssociation.
            return graph.GetEdges(a, b).Cast<IdentifiableAssociation>();
        }

        public static IEnumerable<Identifiable> GetChildren(this ISolutionGraph graph, Identifiable parent, bool excludeOrderOnly = false)
        {
            // These non-generic wrappers fix T to Identifiable, so every Identifiable node is kept
            // by the type filter.
            return graph.GetChildren<Identifiable>(parent, excludeOrderOnly);
        }

        public static IEnumerable<Identifiable> GetDirectChildren(this ISolutionGraph graph, Identifiable parent, bool excludeOrderOnly = false)
        {
            return graph.GetDirectChildren<Identifiable>(parent, excludeOrderOnly);
        }

        public static IEnumerable<Identifiable> GetParents(this ISolutionGraph graph, Identifiable child)
        {
            return graph.GetParents<Identifiable>(child);
        }

        public static IEnumerable<T> GetChildren<T>(this ISolutionGraph graph, Identifiable parent,
            bool excludeOrderOnly = false)
            where T : Identifiable
        {
            if (parent is null) throw new ArgumentNullException(nameof(parent));

            // Visits the nodes reachable from parent along outgoing edges in breadth-first order.
            // OfType keeps only T. When excludeOrderOnly is true, nodes that IsOrderOnly flags are
            // also removed.
            return Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(graph, parent, null)
                .OfType<T>().Where(node => !excludeOrderOnly || !SolutionGraphHelper.IsOrderOnly(node));
        }

        public static IEnumerable<T> GetDirectChildren<T>(this ISolutionGraph graph, Identifiable parent,
            bool excludeOrderOnly = false)
            where T : Identifiable
        {
            if (parent is null) throw new ArgumentNullException(nameof(parent));

            // Unlike GetChildren, this looks only at nodes exactly one outgoing edge away from
            // parent.
            return graph.GetNodesFromOutgoingEdges<T>(parent)
                .Where(node => !excludeOrderOnly || !SolutionGraphHelper.IsOrderOnly(node));
        }

        public static T GetIdentifiable<T>(this ISolutionGraph graph, string id)
            where T : Identifiable
        {
            // An empty id raises ArgumentNullException too, not ArgumentException.
            if (string.IsNullOrEmpty(id)) throw new ArgumentNullException(nameof(id));

            var result = graph.GetNode(id);

            // Returns null both when no node has this id and when the node found is not a T.
            return result is T t ? t : null;
        }

        public static IEnumerable<IdentifiableAssociation> GetIdentifiableAssociations(this ISolutionGraph graph)
        {
            // Throws on enumeration if any edge is not an IdentifiableAssociation. The generic
            // overload below inherits this, because it applies OfType only after this cast.
            return graph.Edges.Cast<IdentifiableAssociation>();
        }

        public static IEnumerable<IdentifiableAssociation> GetIdentifiableAssociations(this ISolutionGraph graph,
            Func<IdentifiableAssociation, bool> predicate)
        {
            if (predicate is null) throw new ArgumentNullException(nameof(predicate));

            return graph.GetIdentifiableAssociations().Where(predicate);
        }

        public static IEnumerable<T> GetIdentifiableAssociations<T>(this ISolutionGraph graph)
            where T : IdentifiableAssociation
        {
            return graph.GetIdentifiableAssociations().OfType<T>();
        }

        public static IEnumerable<Identifiable> GetIdentifiables(this ISolutionGraph graph)
        {
            return graph.Nodes.OfType<Identifiable>();
        }

        public static T GetIdentifiableAssociation<T>(this ISolutionGraph graph, string businessId)
        {
            // Wraps the one id in a single-element sequence and returns default(T) when no edge
            // with that id is a T.
            return graph.GetIdentifiableAssociations<T>(businessId.Yield()).FirstOrDefault();
        }

        public static IEnumerable<T> GetIdentifiableAssociations<T>(this ISolutionGraph graph,
            IEnumerable<string> businessIds)
        {
            // T has no constraint. Ids with no edge, or whose edge is not a T, are silently
            // dropped, so the result can be shorter than businessIds. Order and duplicates follow
            // the input.
            return businessIds.Select(businessId => graph.GetEdge(businessId)).OfType<T>();
        }

        public static IEnumerable<T> GetIdentifiables<T>(this ISolutionGraph graph, IEnumerable<string> businessIds)
        {
            // Same as the edge lookup above: missing or mismatched ids are dropped, and input
            // order is kept.
            return businessIds.Select(businessId => graph.GetNode(businessId)).OfType<T>();
        }

        public static IEnumerable<Identifiable> GetIdentifiables(this ISolutionGraph graph, Func<Identifiable, bool> predicate)
        {
            if (predicate is null) throw new ArgumentNullException(nameof(predicate));

            return graph.GetIdentifiables().Where(predicate);
        }

        public static IEnumerable<T> GetIdentifiables<T>(this ISolutionGraph graph) where T : Identifiable
        {
            return graph.GetIdentifiables().OfType<T>();
        }

        public static IEnumerable<IdentifiableAssociation> GetOutgoingAssociations(this ISolutionGraph graph,
            Identifiable identifiable)
        {
            if (identifiable is null) throw new ArgumentNullException(nameof(identifiable));

            return graph.GetOutgoingEdges(identifiable).Cast<IdentifiableAssociation>();
        }

        public static Identifiable GetParent(this ISolutionGraph graph, Identifiable child)
        {
            if (child is null) throw new ArgumentNullException(nameof(child));

            // Skips child itself so that a self-loop is not reported as its own parent. For
            // example, with incoming edges from child and from P, this returns P. With several
            // other sources, the first in GetNodesFromIncomingEdges order wins.
            return graph.GetNodesFromIncomingEdges(child).OfType<Identifiable>().FirstOrDefault(node => node != child);
        }

        public static T GetParent<T>(this ISolutionGraph graph, IIdentifiable<string> child) where T : Identifiable
        {
            // Chooses the overload by runtime type. null, or any other IIdentifiable<string>,
            // gives null.
            switch (child)
            {
                case Identifiable identifiable:
                    return graph.GetParent<T>(identifiable);
                case IdentifiableAssociation association:
                    return graph.GetParent<T>(association);
                default:
                    return null;
            }
        }

        public static T GetParent<T>(this ISolutionGraph graph, Identifiable child) where T : Identifiable
        {
            // The INode cast selects the node overload in GraphExtensions.
            return GraphExtensions.GetParent<T>(graph, (INode)child);
        }


        public static T GetParent<T>(this ISolutionGraph graph, IdentifiableAssociation association)
            where T : Identifiable
        {
            // If the association's source is already a T, it is returned directly. Otherwise the
            // edge overload of GraphExtensions decides.
            return association.Source is T ? association.Source as T : GraphExtensions.GetParent<T>(graph, (IEdge)association);
        }

        public static Project GetDefaultProject(this ISolutionGraph solutionGraph)
        {
            var solution = solutionGraph.GetSolution();

            if (solution is null) return null;

            // Picks the project whose name comes first in OrderBy's default string order; for
            // example, with "B" and "A" it returns "A". If there are no projects, the solution
            // itself is returned.
            return solutionGraph.GetProjects(solution).OrderBy(p => p.Name).FirstOrDefault() ?? solution;
        }

        public static ArticleContainer GetArticleContainer(this ISolutionGraph graph, string containerType)
        {
            if (graph is null) throw new ArgumentNullException(nameof(graph));
            if (string.IsNullOrEmpty(containerType)) throw new ArgumentNullException(nameof(containerType));

            // Matches ContainerType with ordinal, case-sensitive string equality and returns null
            // when no container matches.
            return graph.GetArticleContainers().FirstOrDefault(ac => ac.ContainerType == containerType);
        }
    }
}
