/*
 * A string value marked null: its content is the empty string and IsNull is true. Only values
 * whose unit is Unit.String can be compared with it; another null compares equal and any non-null
 * value ranks above it. DefaultIfNull returns the fallback after the same unit check.
 */
using Newtonsoft.Json;

namespace Cyravex.Shared.Units;

internal class NullStringValueWithUnit : StringValueWithUnit
{
    [JsonConstructor]
    internal NullStringValueWithUnit() : base(string.Empty, null)
    {
    }

    [JsonIgnore]
    public override bool IsNull => true;

    public override int CompareTo(ValueWithUnit? other)
    {
        if (other is null)
        {
            throw new UnitException($"{Unit} can not be compared to null.");
        }

        if (other.Unit != Unit.String)
        {
            throw new UnitException($"{Unit} can not be compared to {other.Unit}.");
        }

        if (other.IsNull)
        {
            return 0;
        }

        return -1;
    }

    public override ValueWithUnit DefaultIfNull(ValueWithUnit value)
    {
        if (value.Unit != Unit.String)
        {
            throw new UnitException("Unit of default value must be compatible with original unit.");
        }

        return value;
    }
}
