/*
 * Equality comparer for sequences: two nulls are equal, elements are compared in order, and
 * hashing is order-sensitive to match.
 */
namespace Shared.Common.DomainModel;

/// <summary>
/// uses IEnumerable.SequenceEqual and GetEnumerableHashCode
/// </summary>
public class SequenceEqualityComparer<T> : IEqualityComparer<IEnumerable<T>>
{
    public bool Equals(IEnumerable<T> x, IEnumerable<T> y)
    {
        return x.SequenceEqualSafe(y);
    }

    public int GetHashCode(IEnumerable<T> obj)
    {
        return obj.GetEnumerableHashCode();
    }
}
