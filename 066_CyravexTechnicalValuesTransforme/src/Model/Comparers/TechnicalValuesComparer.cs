/*
 * Equality comparer for technical values: items match when they are the same reference, or when
 * both are non-null, share a runtime type and agree on Mlfb, PmdKey, value and unit symbol.
 */
namespace Cyravex.TechnicalValuesTransformer.Core.Model.Comparers;

internal class TechnicalValuesComparer : IEqualityComparer<ITechnicalValueWithUnit>
{
    public bool Equals(ITechnicalValueWithUnit? x, ITechnicalValueWithUnit? y)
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

        // The value part is compared as the string AsDisplayValue(null) returns, so two values
        // count as equal only when their display texts match.
        return x.Mlfb == y.Mlfb && x.PmdKey == y.PmdKey &&
               x.ValueWithUnit.AsDisplayValue(null) == y.ValueWithUnit.AsDisplayValue(null) &&
               x.ValueWithUnit.Unit.Symbol == y.ValueWithUnit.Unit.Symbol;
    }

    public int GetHashCode(ITechnicalValueWithUnit obj)
    {
        // Hashes the same display text and symbol that Equals compares, which keeps hashing
        // consistent with equality.
        return HashCode.Combine(obj.Mlfb, obj.PmdKey, obj.ValueWithUnit.AsDisplayValue(null),
            obj.ValueWithUnit.Unit.Symbol);
    }
}
