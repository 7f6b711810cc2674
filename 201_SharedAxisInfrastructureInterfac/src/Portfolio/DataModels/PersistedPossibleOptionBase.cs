/*
 * Stores a persisted option as a checked flag, a list of series ids and a name. Equals is
 * overridden so that the list is compared with SequenceEqualSafe instead of the record's default
 * per-member comparison.
 */
using Shared.Common.DomainModel;

namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public sealed record PersistedPossibleOptionBase
{
    public required bool IsChecked { get; init; }
    public required IReadOnlyList<int> SeriesIds { get; init; }
    public required string Name { get; init; }

    public bool Equals(PersistedPossibleOptionBase? other)
    {
        // Comparing an instance with itself returns true at once.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null &&
               IsChecked == other.IsChecked &&
               SeriesIds.SequenceEqualSafe(other.SeriesIds) &&
               Name == other.Name;
    }

    /// <summary>
    /// Overridden together with Equals so that equal instances hash alike; GetEnumerableHashCode
    /// folds in the list to match SequenceEqualSafe.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(IsChecked, SeriesIds.GetEnumerableHashCode(), Name);
    }
}
