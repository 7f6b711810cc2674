/*
 * Reads doubles leniently and writes only finite values as numbers. true and false read as 1 and
 * 0, null reads as NaN, and strings are parsed with the invariant culture, giving NaN if they fail
 * to parse.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Bravaza.CSharpV8.Core.Converters;

public class DoubleConverter : JsonConverter<double>
{
    /// <summary>
    /// True makes the serializer pass null tokens to Read instead of rejecting them for a
    /// non-nullable double.
    /// </summary>
    public override bool HandleNull => true;

    public override double Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => reader.TokenType switch
    {
        JsonTokenType.True or JsonTokenType.False => reader.GetBoolean() ? 1.0 : 0.0,
        JsonTokenType.Number => reader.GetDouble(),
        JsonTokenType.Null => double.NaN,
        JsonTokenType.None => double.NaN,
        _ => ToDouble(reader.GetString())
    };

    public override void Write(Utf8JsonWriter writer, double value, JsonSerializerOptions options)
    {
        // JSON has no literal for NaN or infinity, so those are written as null. A round trip of
        // +Infinity therefore comes back as NaN.
        if (double.IsFinite(value))
            writer.WriteNumberValue(value);
        else
            writer.WriteNullValue();
    }

    static double ToDouble(string? text)
    {
        if (text is null)
            return double.NaN;
        // NumberStyles.Any accepts forms such as "1,234.5", which gives 1234.5, and " 3e2 ", which
        // gives 300.
        if (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var r))
            return r;
        return double.NaN;
    }
}
