namespace Cyravex.Algorithms.TopologicalSort;

/// <summary>
/// Visit state of one item during a <see cref="TopologicalSorter{T}" /> run.
/// </summary>
public class Marking
{
    public MarkingLevel Level { get; set; }
}
