/*
 * Extension helpers on the solution graph: id changes with argument checks, full or anonymized
 * clones, subgraphs cut below one element, parent chains, and small queries. CreateSubGraph copies
 * from a start element, drops networks unless the start is one, then drops edges left without an
 * endpoint.
 */
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Business.SelectionTool.Model.Extensions;

public static class SolutionGraphExtensions
{
    public static void ChangeBusinessId(this ISolutionGraph graph, Identifiable identifiable, string newId)
    {
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentNullException.ThrowIfNull(identifiable);
        // An empty id is rejected with the same exception type as a null one.
        if (string.IsNullOrEmpty(newId))
        {
            throw new ArgumentNullException(nameof(newId));
        }

        // The same id is a no-op and never reaches ChangeId.
        if (identifiable.Id == newId)
        {
            return;
        }

        graph.ChangeId(identifiable, newId);
    }

    public static ISolutionGraph CloneGraph(this ISolutionGraph graph)
    {
        var cloned = new SolutionGraphFactory().CreateGraph();
        // Set on the fresh graph before the copy fills it.
        cloned.RaiseAggregatesObjectChanged = true;
        new GraphFactory().CloneGraph(graph, cloned);
        return (ISolutionGraph)cloned;
    }

    public static ISolutionGraph CloneGraphAnonymized(this ISolutionGraph graph)
    {
        var copy = graph.CloneGraph();
        // Anonymizes the clone only; the source graph is left as it was.
        copy.AnonymizeGraph();
        return copy;
    }

    public static ISolutionGraph CreateSubGraph(this ISolutionGraph solutionGraph, Identifiable identifiable)
    {
        ISolutionGraph? subGraph = SolutionFactory.CreateGraph();
        new GraphFactory().CreateSubGraphFromOutgoingEdges(solutionGraph, subGraph, identifiable);

        // Networks are removed first because removing them can leave edges with a missing
        // endpoint, which the next step clears.
        RemoveNetworks(identifiable, subGraph);
        RemoveDanglingEdges(subGraph);

        return subGraph;
    }

    private static void RemoveDanglingEdges(ISolutionGraph subGraph)
    {
        var danglingEdges = subGraph.GetIdentifiableAssociations<IdentifiableAssociation>().Where(
                edge => IsDanglingEdge(subGraph, edge))
            .ToList();

        subGraph.RemoveEdges(danglingEdges);
    }

    private static void RemoveNetworks(Identifiable identifiable, ISolutionGraph subGraph)
    {
        if (identifiable is not Network.Network)
        {
            subGraph.RemoveNodes(subGraph.GetIdentifiables<Network.Network>().Distinct());
        }
    }

    public static IEnumerable<Identifiable> GetSolutionTree(this ISolutionGraph solutionGraph, Identifiable child)
    {
        ArgumentNullException.ThrowIfNull(solutionGraph);
        ArgumentNullException.ThrowIfNull(child);
        var treeItems = new List<Identifiable>();

        // Walks GetParent until it returns null, then reverses. For child→parent→solution the
        // result is [solution, parent, child], with the root first.
        for (var current = child; null != current; current = solutionGraph.GetParent(current))
        {
            treeItems.Add(current);
        }

        treeItems.Reverse();
        return treeItems;
    }

    public static bool HasArticlesInCart(this ISolutionGraph graph)
    {
        // OrderDelta entries are articles too but do not count as cart contents.
        return graph.GetIdentifiables<Article>().Any(a => a is not OrderDelta);
    }

    private static bool IsDanglingEdge(ISolutionGraph subGraph, IdentifiableAssociation edge)
    {
        // An edge dangles when either its source or its target is missing from the subgraph.
        return !subGraph.ExistsIdentifiable(edge.Source) || !subGraph.ExistsIdentifiable(edge.Target);
    }

    public static bool IsEmpty(this ISolutionGraph graph)
    {
        ArgumentNullException.ThrowIfNull(graph);
        // A graph without a solution element counts as empty.
        return null == graph.GetSolution();
    }

    public static void Remove(this ISolutionGraph graph, IEnumerable<IdentifiableAssociation> associations)
    {
        foreach (var association in associations)
        {
            graph.Remove(association);
        }
    }

    // GetChildren<T> and GetDirectChildren<T> stood here as well; the ones in
    // SolutionGraphExtension (Model namespace) are built, since both are reached together.

    private static bool IsExcludedByOrderOnly(bool excludeOrderOnly, IGraphElement identifiable)
    {
        return excludeOrderOnly && (identifiable is not Article article || article.IsOrderOnly());
    }
}
