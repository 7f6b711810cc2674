using Cyravex.Algorithms.TopologicalSort;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Collections.Generic;

namespace Cyravex.Business.ProductDefinition.Helper.ConditionedActionSortingHelper;

/// <summary>
/// Static helper class to sort the conditioned actions either directly by returning a queue with sorted items or
/// by setting the sortings in the graph elements proper.
/// </summary>
public static class ConditionedActionSortingHelper
{
    /// <summary>
    /// Does the actual sorting.
    /// </summary>
    /// <returns>Queue of <see cref="ConditionedAction"/> elements, sorted by the dependencies</returns>
    /// <exception cref="CyclicConditionedActionException">Thrown if there is a cyclic dependency between conditioned actions</exception>
    public static IEnumerable<ConditionedAction> Sort(IProductDefinitionGraph graph, MappingMode mappingMode)
    {
        // Each call builds a new sorter, so no state is shared between calls or graphs.
        var sorter = new ConditionedActionSorter(graph, mappingMode);
        return sorter.Sort();
    }

    /// <summary>
    /// Does the actual sorting, same as <see cref="Sort"/> only sets the sorting in the graph elements.
    /// </summary>
    public static void SetSortingInGraph(IProductDefinitionGraph graph)
    {
        // All mapping modes are combined so the stored order accounts for every dependency kind,
        // unlike Sort, which uses only the caller's modes.
        var sorter = new ConditionedActionSorter(graph, MappingMode.Family | MappingMode.MappingSource | MappingMode.MappingTarget | MappingMode.MappintItSelf);
        sorter.SetSortingInGraph();
    }
}

/// <summary>
/// Exception that occurs, when there is a cyclic dependency in the given graph.
/// </summary>
public class CyclicConditionedActionException : DetectedCycleException<ConditionedAction>
{
    /// <summary>
    /// The usual exception constructors, so callers can create and wrap it like any other
    /// exception.
    /// </summary>
    public CyclicConditionedActionException()
    { }

    public CyclicConditionedActionException(string message) : base(message)
    { }

    public CyclicConditionedActionException(string message, System.Exception inner) : base(message, inner)
    { }
}
