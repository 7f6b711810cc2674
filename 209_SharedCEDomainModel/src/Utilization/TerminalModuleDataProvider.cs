/*
 * Builds six fixed tables, one per terminal module, each mapping the Low, Medium and High
 * performance levels to a pair of numbers. All values are set in the constructor and nothing else
 * writes them. Clone, Equals and GetHashCode treat the six tables as the object's whole state.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainModel.Utilization;

public sealed class TerminalModuleDataProvider : IEquatable<TerminalModuleDataProvider>, ICloneable<TerminalModuleDataProvider>
{
    /// <summary>
    /// The property is get-only, but the dictionary it returns is mutable, so callers can still
    /// add, replace or remove entries.
    /// </summary>
    public Dictionary<PerformanceLevel, OrdinalData> TM15 { get; }
    public Dictionary<PerformanceLevel, OrdinalData> TM31 { get; }
    public Dictionary<PerformanceLevel, OrdinalData> TM41 { get; }
    public Dictionary<PerformanceLevel, OrdinalData> TM54F { get; }
    public Dictionary<PerformanceLevel, OrdinalData> TM120 { get; }
    public Dictionary<PerformanceLevel, OrdinalData> TM150 { get; }

    /// <summary>
    /// Each table has exactly three keys, so looking up any other PerformanceLevel value throws
    /// KeyNotFoundException. In TM15, TM31 and TM41 both numbers fall from Low to High; for
    /// example, TM15's first value goes 2.5, then 0.8, then 0.4.
    /// </summary>
    public TerminalModuleDataProvider()
    {
        TM15 = new Dictionary<PerformanceLevel, OrdinalData>()
        {
            { PerformanceLevel.Low, new(2.5, 1.6) },
            { PerformanceLevel.Medium, new(0.8, 0.7) },
            { PerformanceLevel.High, new(0.4, 0.3) },
        };
        TM31 = new Dictionary<PerformanceLevel, OrdinalData>()
        {
            { PerformanceLevel.Low, new(2.2, 1.3) },
            { PerformanceLevel.Medium, new(1.1, 0.6) },
            { PerformanceLevel.High, new(0.8, 0.4) },
        };
        TM41 = new Dictionary<PerformanceLevel, OrdinalData>()
        {
            { PerformanceLevel.Low, new(3.9, 3.5) },
            { PerformanceLevel.Medium, new(3.8, 3.4) },
            { PerformanceLevel.High, new(2.3, 2.1) },
        };
        // Unlike the first three tables, this one and the two after it give the same pair for
        // every level, so the chosen level has no effect on the result.
        TM54F = new Dictionary<PerformanceLevel, OrdinalData>()
        {
            { PerformanceLevel.Low, new(2.0, 0.0) },
            { PerformanceLevel.Medium, new(2.0, 0.0) },
            { PerformanceLevel.High, new(2.0, 0.0) },
        };
        TM120 = new Dictionary<PerformanceLevel, OrdinalData>()
        {
            { PerformanceLevel.Low, new(0.5, 0.5) },
            { PerformanceLevel.Medium, new(0.5, 0.5) },
            { PerformanceLevel.High, new(0.5, 0.5) },
        };
        TM150 = new Dictionary<PerformanceLevel, OrdinalData>()
        {
            { PerformanceLevel.Low, new(0.1, 0.1) },
            { PerformanceLevel.Medium, new(0.1, 0.1) },
            { PerformanceLevel.High, new(0.1, 0.1) },
        };
    }

    /// <summary>
    /// The clone comes from the constructor, so it holds the built-in tables, not any entries a
    /// caller has since changed in this instance.
    /// </summary>
    public TerminalModuleDataProvider Clone()
    {
        return new TerminalModuleDataProvider();
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as TerminalModuleDataProvider);
    }

    public bool Equals(TerminalModuleDataProvider? other)
    {
        // Every one of the six tables must match; the first that differs ends the check.
        return other is not null && TM15.SequenceEqualSafe(other.TM15) && TM31.SequenceEqualSafe(other.TM31) && TM41.SequenceEqualSafe(other.TM41) && TM54F.SequenceEqualSafe(other.TM54F) && TM120.SequenceEqualSafe(other.TM120) && TM150.SequenceEqualSafe(other.TM150);
    }

    public override int GetHashCode()
    {
        // Hashes the same six tables that Equals compares, so equal providers get the same hash.
        return HashCode.Combine(TM15.GetEnumerableHashCode(), TM31.GetEnumerableHashCode(), TM41.GetEnumerableHashCode(), TM54F.GetEnumerableHashCode(), TM120.GetEnumerableHashCode(), TM150.GetEnumerableHashCode());
    }

}
