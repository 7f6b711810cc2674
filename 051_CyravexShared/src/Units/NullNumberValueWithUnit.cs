/*
 * A number value marked null that keeps its unit. In arithmetic it acts as a neutral element: Add
 * returns 0 plus the other value, Multiply returns 1 times it, and Divide returns 1 divided by it,
 * each in this value's unit. So null(m) + 5 m works out as 0 m + 5 m. Comparison and conversion
 * accept any unit that shares its default unit.
 */
using Newtonsoft.Json;

namespace Cyravex.Shared.Units;

internal class NullNumberValueWithUnit : NumberValueWithUnit
{
    [JsonProperty("unit")]
    private readonly NumberUnit _unit;

    internal NullNumberValueWithUnit(NumberUnit unit) : base(default, unit)
    {
        _unit = unit;
        // Built from NumberUnit, so the neutral values carry this value's unit.
        NeutralMultiplication = new NumberValueWithUnit(1, NumberUnit);
        NeutralAddition = new NumberValueWithUnit(0, NumberUnit);
    }

    [JsonConstructor]
    private NullNumberValueWithUnit(double value, NumberUnit unit, Unit displayUnit, NumberValueWithUnit neutralAddition, NumberValueWithUnit neutralMultiplication)
        : base(value, unit, displayUnit)
    {
        _unit = unit;
        NeutralAddition = neutralAddition;
        NeutralMultiplication = neutralMultiplication;
    }

    public override bool IsNull => true;

    public NumberValueWithUnit NeutralAddition { get; }

    public NumberValueWithUnit NeutralMultiplication { get; }

    [JsonIgnore]
    public override Unit Unit => _unit;

    protected override ValueWithUnit Add(ValueWithUnit other, double factor) => (ValueWithUnit)NeutralAddition + other;

    public override int CompareTo(ValueWithUnit? other)
    {
        if (other is null)
        {
            throw new UnitException($"{Unit} can not be compared to null.");
        }

        if (_unit.DefaultUnit != other.Unit.DefaultUnit)
        {
            throw new UnitException($"{Unit} can not be compared to {other.Unit}.");
        }

        if (other.IsNull)
        {
            // Two nulls compare equal; a null ranks below any non-null value with a compatible
            // unit.
            return 0;
        }

        return -1;
    }

    public override ValueWithUnit DefaultIfNull(ValueWithUnit value)
    {
        // A fallback that isn't a NumberValueWithUnit yields null here, which differs from the
        // default unit and so throws.
        if ((value as NumberValueWithUnit)?.NumberUnit?.DefaultUnit != NumberUnit.DefaultUnit)
        {
            throw new UnitException("Unit of default value must be compatible with original unit.");
        }

        return value;
    }

    public override ValueWithUnit AsUnit(Unit targetUnit)
    {
        if (targetUnit.DefaultUnit != Unit.DefaultUnit)
        {
            throw new UnitException(Unit.Symbol + " can not be converted to " + targetUnit.Symbol);
        }

        // Returns a new null in the target unit rather than converting a value.
        return CreateNull(targetUnit);
    }

    protected override ValueWithUnit Divide(ValueWithUnit divisor) => (ValueWithUnit)NeutralMultiplication / divisor;

    protected override ValueWithUnit Multiply(ValueWithUnit rhs) => (ValueWithUnit)NeutralMultiplication * rhs;
}
