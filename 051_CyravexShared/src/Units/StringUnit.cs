/*
 * Represents a unit over string values whose conversions to and from its default unit return the
 * value unchanged; when no other default unit is given, the unit is its own default.
 */
using Newtonsoft.Json;

namespace Cyravex.Shared.Units;

internal class StringUnit
    : Unit
{
    internal StringUnit(string symbol)
        : base(symbol)
    {
        DefaultUnit = this;
        FromDefaultUnit = v => v;
        ToDefaultUnit = v => v;
    }

    internal StringUnit(string symbol, Unit defaultUnit)
        : base(symbol)
    {
        DefaultUnit = defaultUnit;
        FromDefaultUnit = v => v;
        ToDefaultUnit = v => v;
    }

    internal StringUnit(string symbol, string name)
        : base(symbol, name) { }

    /// <summary>
    /// Json.NET calls this when deserializing, and a missing defaultUnit makes the unit its own
    /// default.
    /// </summary>
    [JsonConstructor]
    private StringUnit(string? symbol, string? name, Unit? defaultUnit)
        : base(symbol!, name!) =>
        DefaultUnit = defaultUnit ?? this;

    public override Unit DefaultUnit { get; }

    [JsonIgnore]
    public Func<string, string> FromDefaultUnit { get; }

    [JsonIgnore]
    public Func<string, string> ToDefaultUnit { get; }
}
