/*
 * Three marking states; None is zero, so it is the enum's default value.
 */
namespace Cyravex.Algorithms.TopologicalSort;

public enum MarkingLevel
{
    None = 0,
    Temporary,
    Permanent,
}
