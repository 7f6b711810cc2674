/*
 * Equality comparer for technical units: two items match when they are the same reference, or when
 * both are non-null, share a runtime type and agree on PmdKey and Unit.
 */
namespace Cyravex.TechnicalValuesTransformer.Core.Model.Comparers;

public class TechnicalUnitsComparer : IEqualityComparer<ITechnicalUnit>
{
    public bool Equals(ITechnicalUnit? x, ITechnicalUnit? y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (ReferenceEquals(x, null))
        {
            return false;
        }

        if (ReferenceEquals(y, null))
        {
            return false;
        }

        if (x.GetType() != y.GetType())
        {
            return false;
        }

        return x.PmdKey == y.PmdKey && x.Unit == y.Unit;
    }

    public int GetHashCode(ITechnicalUnit obj)
    {
        // Uses exactly the fields Equals compares, so equal units hash alike.
        return HashCode.Combine(obj.PmdKey, obj.Unit);
    }
}
