using Newtonsoft.Json;

namespace Cyravex.Shared.Units;

/// <summary>
/// A numeric unit converts to its default unit through a pair of functions; a default unit maps
/// values to themselves.
/// </summary>
internal class NumberUnit : Unit
{
    internal NumberUnit(string symbol) : base(symbol)
    {
        DefaultUnit = this;
        FromDefaultUnit = v => v;
        ToDefaultUnit = v => v;
    }

    internal NumberUnit(string symbol, NumberUnit defaultUnit, double factor)
        : this(symbol, defaultUnit, factor, 0)
    {
    }

    /// <summary>
    /// The value in the default unit is (v + offset) * factor, and the reverse is t / factor -
    /// offset. With factor 1000 and offset 0, 2 becomes 2000 and back.
    /// </summary>
    internal NumberUnit(string symbol, NumberUnit defaultUnit, double factor, double offset)
        : this(symbol, defaultUnit, t => t / factor - offset, v => (v + offset) * factor)
    {
    }

    internal NumberUnit(string symbol, NumberUnit defaultUnit, Func<double, double> fromDefaultUnit, Func<double, double> toDefaultUnit)
        : base(symbol)
    {
        DefaultUnit = defaultUnit;
        FromDefaultUnit = fromDefaultUnit;
        ToDefaultUnit = toDefaultUnit;
    }

    /// <summary>
    /// The conversion functions are not serialized, so a deserialized unit has none unless it is its
    /// own default; a null default unit makes the unit its own default, which maps values to themselves.
    /// </summary>
    [JsonConstructor]
    private NumberUnit(string symbol, string name, Unit? defaultUnit = null)
        : base(symbol, name)
    {
        DefaultUnit = defaultUnit ?? this;
        if (DefaultUnit == this)
        {
            FromDefaultUnit = v => v;
            ToDefaultUnit = v => v;
        }
    }

    public override Unit DefaultUnit { get; }

    [JsonIgnore]
    public Func<double, double> FromDefaultUnit { get; }

    [JsonIgnore]
    public Func<double, double> ToDefaultUnit { get; }
}
