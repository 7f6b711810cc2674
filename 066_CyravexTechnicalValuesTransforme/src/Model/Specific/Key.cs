/*
 * Pairs a string Id with an integer position. Ordering uses Index alone, so two keys with
 * different Ids but the same Index compare as equal.
 */
namespace Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

internal class Key : IComparable<Key>, IComparable
{
    public readonly string Id;
    public readonly int Index;

    public Key(int index, string id)
    {
        Index = index;
        Id = id;
    }

    public int CompareTo(object? obj)
    {
        if (obj == null)
        {
            // Any instance sorts after null, as IComparable expects.
            return 1;
        }

        if (obj is not Key otherId)
        {
            throw new ArgumentException("Object must be of type Key");
        }

        return CompareTo(otherId);
    }

    public int CompareTo(Key? other)
    {
        return Index.CompareTo(other.Index);
    }
}
