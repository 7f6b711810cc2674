/*
 * Wraps a single bool as a ValueWithUnit whose unit is always Unit.Bool. Arithmetic, rounding and
 * numeric conversion throw UnitException. Comparisons accept only other bool-unit values, order
 * false before true, and rank a null bool lowest. The null counterpart derives from this class and
 * overrides CompareTo and DefaultIfNull.
 */
using System.Globalization;
using Newtonsoft.Json;

namespace Cyravex.Shared.Units;

internal class BoolValueWithUnit : ValueWithUnit
{
    [JsonProperty("value")]
    private readonly bool _value;

    [JsonConstructor]
    internal BoolValueWithUnit(bool value)
    {
        _value = value;
        // The constructor takes only the value, so Unit is fixed to Unit.Bool here.
        Unit = Unit.Bool;
    }

    public override Unit Unit { get; }

    protected override ValueWithUnit Add(ValueWithUnit other, double factor)
        => throw new UnitException(other.Unit.Symbol + " can not be added to " + Unit.Symbol);

    public override bool AsBool() => _value;

    /// <summary>
    /// bool.ToString gives "True" or "False"; both overloads ignore the culture, the symbol flag
    /// and the format.
    /// </summary>
    public override string AsDisplayValue(CultureInfo? culture = null, bool showSymbol = false) => _value.ToString();

    public override string AsDisplayValue(CultureInfo? culture, bool showSymbol, string format) => _value.ToString();

    public override double AsDouble() => throw new UnitException("Cannot convert non Number Unit to Double");

    public override int AsInt() => throw new UnitException("Cannot convert non Number Unit to Int");

    [Obsolete("Es ist vorgesehen, diese Methode zu entfernen, das zieht aber noch einiges an Aufwand nach sich.")]
    public override string AsLimitsDisplayValue(CultureInfo? culture = null) => _value.ToString();

    /// <summary>
    /// Gives the same text as AsDisplayValue; the format overload below delegates here.
    /// </summary>
    public override string AsString(CultureInfo? culture = null, bool showSymbol = false) => _value ? true.ToString() : false.ToString();

    public override string AsString(CultureInfo? culture, bool showSymbol, string format) => AsString(culture, showSymbol);

    public override ValueWithUnit AsUnit(Unit targetUnit)
    {
        // Converting to Bool returns this same instance; any other target throws.
        if (targetUnit == Unit.Bool)
        {
            return this;
        }

        throw new UnitException("Cannot convert Bool");
    }

    public override ValueWithUnit Ceiling() => throw new UnitException("Can not use Ceiling for NonNumberUnits");

    public override int CompareTo(ValueWithUnit? other)
    {
        // A null reference throws instead of sorting first, unlike a null bool value.
        if (other is null)
        {
            throw new UnitException($"{Unit} can not be compared to null.");
        }

        if (other.Unit != Unit.Bool)
        {
            throw new UnitException($"{Unit} can not be compared to {other.Unit}.");
        }

        if (other.IsNull)
        {
            // This non-null value ranks above a null bool.
            return 1;
        }

        // An other value with Unit.Bool is cast to BoolValueWithUnit. bool.CompareTo then orders
        // false before true, so true compared with false gives a positive result.
        return _value.CompareTo(((BoolValueWithUnit)other)._value);
    }

    public override ValueWithUnit ConvertToNiceUnit() => this;

    /// <summary>
    /// This value isn't null, so the fallback is ignored; the null subclass returns the fallback
    /// instead.
    /// </summary>
    public override ValueWithUnit DefaultIfNull(ValueWithUnit value) => this;

    protected override ValueWithUnit Divide(ValueWithUnit divisor)
        => throw new UnitException(Unit.Symbol + " can not be divided by " + divisor.Unit.Symbol);

    protected override bool IsEqual(ValueWithUnit rhs)
    {
        // A rhs of another type throws rather than returning false; the same check guards
        // IsGreater and IsSmaller.
        if (rhs is not BoolValueWithUnit boolRhs)
        {
            throw new UnitException($"{Unit} can not be compared to {rhs.Unit}");
        }
        return _value == boolRhs._value;
    }

    protected override bool IsGreater(ValueWithUnit rhs)
    {
        if (rhs is not BoolValueWithUnit boolRhs)
        {
            throw new UnitException($"{Unit} can not be compared to {rhs.Unit}");
        }
        return _value.CompareTo(boolRhs._value) > 0;
    }

    protected override bool IsSmaller(ValueWithUnit rhs)
    {
        if (rhs is not BoolValueWithUnit boolRhs)
        {
            throw new UnitException($"{Unit} can not be compared to {rhs.Unit}");
        }

        return _value.CompareTo(boolRhs._value) < 0;
    }

    protected override ValueWithUnit Modulo(ValueWithUnit other) =>
        throw new UnitException("Not a NumberValueWithUnit");

    protected override ValueWithUnit Multiply(ValueWithUnit rhs)
        => throw new UnitException(rhs.Unit.Symbol + " can not be multiplied with " + Unit.Symbol);

    public override ValueWithUnit Round(int precision, MidpointRounding roundingType = MidpointRounding.AwayFromZero) =>
        throw new UnitException("Can not use Round for NonNumberUnits");
}
