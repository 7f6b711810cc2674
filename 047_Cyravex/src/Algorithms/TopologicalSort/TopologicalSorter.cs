namespace Cyravex.Algorithms.TopologicalSort;

/// <summary>
/// Orders items so that each item comes before the items that <c>getSuccessors</c> returns for it
/// (depth-first search; the caller keeps the visit state of each item in a <see cref="Marking" />).
/// </summary>
public class TopologicalSorter<T>
{
    private readonly IEnumerable<T> _items;
    private readonly Func<T, IEnumerable<T>> _getSuccessors;
    private readonly Func<T, Marking> _getMarking;

    public TopologicalSorter(IEnumerable<T> items, Func<T, IEnumerable<T>> getSuccessors, Func<T, Marking> getMarking)
    {
        _items = items;
        _getSuccessors = getSuccessors;
        _getMarking = getMarking;
    }

    /// <exception cref="DetectedCycleException{T}">The items depend on each other in a cycle.</exception>
    public IEnumerable<T> Sort()
    {
        var sorted = new LinkedList<T>();
        var path = new List<T>();
        foreach (var item in _items)
        {
            Visit(item, sorted, path);
        }

        return sorted;
    }

    private void Visit(T item, LinkedList<T> sorted, List<T> path)
    {
        var marking = _getMarking(item);
        if (marking.Level == MarkingLevel.Permanent)
        {
            return;
        }

        path.Add(item);
        if (marking.Level == MarkingLevel.Temporary)
        {
            var start = path.FindIndex(pathItem => EqualityComparer<T>.Default.Equals(pathItem, item));
            throw new DetectedCycleException<T>(path.Skip(start).ToList());
        }

        marking.Level = MarkingLevel.Temporary;
        foreach (var successor in _getSuccessors(item))
        {
            Visit(successor, sorted, path);
        }

        marking.Level = MarkingLevel.Permanent;
        path.RemoveAt(path.Count - 1);
        sorted.AddFirst(item);
    }
}
