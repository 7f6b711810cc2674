/*
 * A bool value marked null: IsNull is true and the stored bool is false. It compares equal to
 * another null bool, ranks below any non-null one and rejects other units. DefaultIfNull returns
 * the supplied fallback once its unit is checked as Unit.Bool.
 */
using Newtonsoft.Json;

namespace Cyravex.Shared.Units;

internal class NullBoolValueWithUnit : BoolValueWithUnit
{
    internal NullBoolValueWithUnit() : base(default)
    {
    }

    [JsonIgnore]
    public override bool IsNull => true;

    public override int CompareTo(ValueWithUnit? other)
    {
        if (other is null)
        {
            throw new UnitException($"{this.Unit} can not be compared to null.");
        }

        if (other.Unit != Unit.Bool)
        {
            throw new UnitException($"{this.Unit} can not be compared to {other.Unit}.");
        }

        if (other.IsNull)
        {
            return 0;
        }

        return -1;
    }

    public override ValueWithUnit DefaultIfNull(ValueWithUnit value)
    {
        if (value.Unit != Unit.Bool)
        {
            throw new UnitException("Unit of default value must be compatible with original unit.");
        }

        return value;
    }
}
