/*
 * Pairs a string Id with an integer position. Ordering uses Index alone, so two instances with
 * different Ids but equal Index compare as equal.
 */
namespace Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

internal class Mlfb : IComparable<Mlfb>, IComparable
{
    public readonly string Id;
    public readonly int Index;

    public Mlfb(int index, string id)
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

        if (obj is not Mlfb otherId)
        {
            throw new ArgumentException("Object must be of type Mlfb");
        }

        return CompareTo(otherId);
    }

    public int CompareTo(Mlfb? other)
    {
        return Index.CompareTo(other.Index);
    }
}
