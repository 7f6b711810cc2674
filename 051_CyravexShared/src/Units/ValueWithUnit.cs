using System.Globalization;
using Newtonsoft.Json;

namespace Cyravex.Shared.Units;

/// <summary>
/// A value with its unit: a number (NumberValueWithUnit), a text (StringValueWithUnit) or a bool
/// (BoolValueWithUnit), each with an empty (null) form. Operators hand on to the derived types.
/// </summary>
public abstract class ValueWithUnit : IComparable<ValueWithUnit>, IComparable
{
    private Unit _displayUnit;

    [JsonIgnore]
    public abstract Unit Unit { get; }

    /// <summary>
    /// The unit the value is shown in; without one it is the value's own unit.
    /// </summary>
    public Unit DisplayUnit
    {
        get => _displayUnit ?? Unit;
        protected set => _displayUnit = value;
    }

    [JsonIgnore]
    public virtual bool IsNull => false;

    #region Factory

    public static ValueWithUnit Create(double value, Unit unit = null)
    {
        unit ??= Unit.Number;
        if (unit is NumberUnit numberUnit)
        {
            return ValueWithUnitPool.GetNumberValue(value, numberUnit);
        }

        if (unit == Unit.Bool)
        {
            return Create(value != 0);
        }

        return ValueWithUnitPool.GetStringValue(value.ToString(CultureInfo.InvariantCulture), unit);
    }

    public static ValueWithUnit Create(bool value) => value ? ValueWithUnitPool.TrueValue : ValueWithUnitPool.FalseValue;

    /// <summary>
    /// Text is parsed for number and bool units; a null text gives the empty value of the unit.
    /// </summary>
    public static ValueWithUnit Create(string value, Unit unit = null, CultureInfo cultureInfo = null)
    {
        unit ??= Unit.String;
        if (value == null)
        {
            return CreateNull(unit);
        }

        if (unit is NumberUnit)
        {
            if (TryParseToDouble(value, cultureInfo, out var number))
            {
                return Create(number, unit);
            }

            if (string.IsNullOrWhiteSpace(value))
            {
                return CreateNull(unit);
            }

            throw new UnitException($"'{value}' can not be converted to {unit}");
        }

        if (unit == Unit.Bool)
        {
            if (TryParseToBool(value, out var b))
            {
                return Create(b);
            }

            if (string.IsNullOrWhiteSpace(value))
            {
                return CreateNull(unit);
            }

            throw new UnitException($"'{value}' can not be converted to {unit}");
        }

        return ValueWithUnitPool.GetStringValue(value, unit);
    }

    public static ValueWithUnit CreateNull(Unit unit)
    {
        if (unit is NumberUnit numberUnit)
        {
            return ValueWithUnitPool.GetNullNumber(numberUnit);
        }

        return unit == Unit.Bool ? ValueWithUnitPool.NullBoolValue : ValueWithUnitPool.NullStringValue;
    }

    public static bool TryParseToBool(string value, out bool result)
    {
        return bool.TryParse(value?.Trim(), out result);
    }

    protected static bool TryParseToDouble(string value, out double result) => TryParseToDouble(value, null, out result);

    /// <summary>
    /// The given culture first, then the invariant one ("1.5").
    /// </summary>
    protected static bool TryParseToDouble(string value, CultureInfo culture, out double result)
    {
        const NumberStyles styles = NumberStyles.Float | NumberStyles.AllowThousands;
        return (culture != null && double.TryParse(value, styles, culture, out result))
               || double.TryParse(value, styles, CultureInfo.InvariantCulture, out result);
    }

    #endregion

    #region Members of the value types

    public virtual ValueWithUnit Abs() => throw new UnitException("Can not use Abs for " + Unit);

    public abstract bool AsBool();

    public abstract string AsDisplayValue(CultureInfo culture = null, bool showSymbol = false);

    public abstract string AsDisplayValue(CultureInfo culture, bool showSymbol, string format);

    public abstract double AsDouble();

    public abstract int AsInt();

    [Obsolete("Es ist vorgesehen, diese Methode zu entfernen, das zieht aber noch einiges an Aufwand nach sich.")]
    public abstract string AsLimitsDisplayValue(CultureInfo culture = null);

    public abstract string AsString(CultureInfo culture = null, bool showSymbol = false);

    public abstract string AsString(CultureInfo culture, bool showSymbol, string format);

    public abstract ValueWithUnit AsUnit(Unit targetUnit);

    public abstract ValueWithUnit Ceiling();

    public abstract int CompareTo(ValueWithUnit other);

    public abstract ValueWithUnit ConvertToNiceUnit();

    public abstract ValueWithUnit DefaultIfNull(ValueWithUnit value);

    public abstract ValueWithUnit Round(int precision, MidpointRounding roundingType = MidpointRounding.AwayFromZero);

    /// <summary>
    /// Converts where AsUnit can; otherwise gives the empty value of the target unit and false.
    /// </summary>
    public virtual bool TryConvertTo(Unit targetUnit, out ValueWithUnit resultValue)
    {
        try
        {
            resultValue = AsUnit(targetUnit);
            return true;
        }
        catch (UnitException)
        {
            resultValue = CreateNull(targetUnit);
            return false;
        }
    }

    protected abstract ValueWithUnit Add(ValueWithUnit other, double factor);

    protected abstract ValueWithUnit Divide(ValueWithUnit divisor);

    protected abstract bool IsEqual(ValueWithUnit rhs);

    protected abstract bool IsGreater(ValueWithUnit rhs);

    protected abstract bool IsSmaller(ValueWithUnit rhs);

    protected abstract ValueWithUnit Modulo(ValueWithUnit other);

    protected abstract ValueWithUnit Multiply(ValueWithUnit rhs);

    #endregion

    #region Operators

    public static ValueWithUnit operator +(ValueWithUnit lhs, ValueWithUnit rhs) => lhs.Add(rhs, 1);

    public static ValueWithUnit operator -(ValueWithUnit lhs, ValueWithUnit rhs) => lhs.Add(rhs, -1);

    public static ValueWithUnit operator -(ValueWithUnit value) => value.Multiply(Create(-1, Unit.Number));

    public static ValueWithUnit operator *(ValueWithUnit lhs, ValueWithUnit rhs) => lhs.Multiply(rhs);

    public static ValueWithUnit operator /(ValueWithUnit lhs, ValueWithUnit rhs) => lhs.Divide(rhs);

    /// <summary>Scales a value by a plain number (a factor without unit).</summary>
    public static ValueWithUnit operator *(ValueWithUnit lhs, double factor) => lhs.Multiply(Create(factor, Unit.Number));

    /// <summary>Divides a value by a plain number (a factor without unit).</summary>
    public static ValueWithUnit operator /(ValueWithUnit lhs, double divisor) => lhs.Divide(Create(divisor, Unit.Number));

    public static ValueWithUnit operator %(ValueWithUnit lhs, ValueWithUnit rhs) => lhs.Modulo(rhs);

    /// <summary>
    /// Two empty values are equal; an empty value equals no present one.
    /// </summary>
    public static bool operator ==(ValueWithUnit lhs, ValueWithUnit rhs)
    {
        if (ReferenceEquals(lhs, rhs))
        {
            return true;
        }

        if (lhs is null || rhs is null)
        {
            return false;
        }

        if (lhs.IsNull || rhs.IsNull)
        {
            return lhs.IsNull && rhs.IsNull;
        }

        return lhs.IsEqual(rhs);
    }

    public static bool operator !=(ValueWithUnit lhs, ValueWithUnit rhs) => !(lhs == rhs);

    public static bool operator <(ValueWithUnit lhs, ValueWithUnit rhs)
        => lhs.IsNull || rhs.IsNull ? lhs.CompareTo(rhs) < 0 : lhs.IsSmaller(rhs);

    public static bool operator >(ValueWithUnit lhs, ValueWithUnit rhs)
        => lhs.IsNull || rhs.IsNull ? lhs.CompareTo(rhs) > 0 : lhs.IsGreater(rhs);

    public static bool operator <=(ValueWithUnit lhs, ValueWithUnit rhs) => lhs < rhs || lhs == rhs;

    public static bool operator >=(ValueWithUnit lhs, ValueWithUnit rhs) => lhs > rhs || lhs == rhs;

    #endregion

    int IComparable.CompareTo(object obj) => CompareTo(obj as ValueWithUnit);

    public override bool Equals(object obj)
    {
        if (obj is not ValueWithUnit other)
        {
            return false;
        }

        try
        {
            return this == other;
        }
        catch (UnitException)
        {
            return false;
        }
    }

    public override int GetHashCode() => HashCode.Combine(Unit, AsString(CultureInfo.InvariantCulture));

    /// <summary>
    /// The value as invariant text without its symbol, as Create(text, unit) reads it back.
    /// </summary>
    public override string ToString() => AsString(CultureInfo.InvariantCulture);

    /// <summary>
    /// The value as text in the given culture (invariant when none is given), without its symbol.
    /// </summary>
    public string ToString(IFormatProvider formatProvider) => AsString(formatProvider as CultureInfo ?? CultureInfo.InvariantCulture);
}
