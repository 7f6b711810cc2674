/*
 * Works like the double converter for float. true and false read as 1 and 0, null and unparsable
 * strings read as NaN, and non-finite values are written as null.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Bravaza.CSharpV8.Core.Converters;

public class FloatConverter : JsonConverter<float>
{
    /// <summary>
    /// True so null tokens reach Read and become NaN instead of failing.
    /// </summary>
    public override bool HandleNull => true;

    /// <summary>
    /// Numbers are read as double and then narrowed. A value beyond float range, such as 1e39,
    /// becomes +Infinity.
    /// </summary>
    public override float Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => reader.TokenType switch
    {
        JsonTokenType.True or JsonTokenType.False => reader.GetBoolean() ? 1.0f : 0.0f,
        JsonTokenType.Number => (float)reader.GetDouble(),
        JsonTokenType.Null => float.NaN,
        JsonTokenType.None => float.NaN,
        _ => ToFloat(reader.GetString())
    };

    public override void Write(Utf8JsonWriter writer, float value, JsonSerializerOptions options)
    {
        // A float that overflowed on read is written back as null here.
        if (float.IsFinite(value))
            writer.WriteNumberValue(value);
        else
            writer.WriteNullValue();
    }

    static float ToFloat(string? text)
    {
        if (text is null)
            return float.NaN;
        // NumberStyles.Any with the invariant culture allows thousands separators, exponents and
        // surrounding spaces.
        if (float.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var r))
            return r;
        return float.NaN;
    }
}
