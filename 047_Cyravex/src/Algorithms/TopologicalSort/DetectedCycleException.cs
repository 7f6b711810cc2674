namespace Cyravex.Algorithms.TopologicalSort;

/// <summary>
/// Thrown by <see cref="TopologicalSorter{T}" /> when the items depend on each other in a cycle.
/// <see cref="Cycle" /> is the path of the cycle; its last item is the one that closes it.
/// </summary>
public class DetectedCycleException<T> : Exception
{
    public DetectedCycleException()
    {
    }

    public DetectedCycleException(string message) : base(message)
    {
    }

    public DetectedCycleException(string message, Exception inner) : base(message, inner)
    {
    }

    public DetectedCycleException(IList<T> cycle) : base("A cyclic dependency was detected.")
    {
        Cycle = cycle;
    }

    public IList<T> Cycle { get; } = new List<T>();
}
