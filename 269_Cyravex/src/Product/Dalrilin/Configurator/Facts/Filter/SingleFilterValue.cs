/*
 * Filter value wrapping one ValueWithUnit, with the value's string form as its Id. Its display
 * text comes from a translator, which is a NiceUnitAndSymbolTranslator unless one is passed in. It
 * orders number-unit values numerically and other values by their string forms.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Shared.Units;
using Cyravex.Text;

namespace Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

internal class SingleFilterValue : FilterValue
{
    public override string Id { get; }
    public ValueWithUnit Value { get; }

    public SingleFilterValue(FilterImplementation implementation, ValueWithUnit value) : base(implementation)
    {
        Value = value;
        Id = value.ToString();
        Translator = new NiceUnitAndSymbolTranslator();
    }

    public SingleFilterValue(FilterImplementation implementation, ValueWithUnit value, ITranslator translator) : base(implementation)
    {
        Translator = translator;
        Value = value;
        Id = value.ToString();
    }

    #pragma warning disable S4144 // Methods should not have identical implementations
    /// <summary>
    /// A single value counts as within a range when the range accepts that value through IsInRange.
    /// </summary>
    public override bool IsWithinRange(Range<ValueWithUnit> range)
    {
        return range.IsInRange(Value);
    }
    #pragma warning restore S4144 // Methods should not have identical implementations

    protected ITranslator Translator { get; }

    /// <summary>
    /// Other kinds of filter value use the base comparison. Two single values compare by their
    /// wrapped ValueWithUnit.
    /// </summary>
    public override int CompareTo(FilterValue other)
    {
        if (other is not SingleFilterValue single)
        {
            return base.CompareTo(other);
        }

        return CompareTo(single.Value);
    }

    public override int CompareTo(ValueWithUnit other)
    {
        // Values whose units have different default units cannot be ordered and always report -1,
        // whichever side makes the call.
        if (Value.Unit.DefaultUnit != other.Unit.DefaultUnit)
        {
            return -1;
        }

        if (Value.Unit.IsNumberUnit())
        {
            return Value.CompareTo(other);
        }

        // Non-number units, such as strings, are ordered by comparing the string forms of both
        // values.
        return new NaturalStringComparer().Compare(Value.ToString(), other.ToString());
    }

    public override string ToString(CultureInfo culture)
    {
        return Translator.Translate(Value, culture);
    }
}
