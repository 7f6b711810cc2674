/*
 * Nullable double converter. null, a missing token and unparsable strings all read as null, true
 * and false read as 1 and 0, and both null and non-finite values are written as JSON null.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Bravaza.CSharpV8.Core.Converters;

public class NullableDoubleConverter : JsonConverter<double?>
{
    /// <summary>
    /// True so JSON null reaches Read and maps to a null value, the same as the None token.
    /// </summary>
    public override bool HandleNull => true;

    public override double? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => reader.TokenType switch
    {
        JsonTokenType.True or JsonTokenType.False => reader.GetBoolean() ? 1.0 : 0.0,
        JsonTokenType.Number => reader.GetDouble(),
        JsonTokenType.None or JsonTokenType.Null => null,
        _ => ToDouble(reader.GetString())
    };

    public override void Write(Utf8JsonWriter writer, double? value, JsonSerializerOptions options)
    {
        // NaN and the infinities are written as null, so they read back as null rather than as a
        // number.
        if (value is not null && double.IsFinite(value.Value))
            writer.WriteNumberValue(value.Value);
        else
            writer.WriteNullValue();
    }

    static double? ToDouble(string? text)
    {
        if (text is null)
            return null;
        // For example, "1e3" gives 1000, while "abc" gives null instead of throwing.
        if (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var r))
            return r;
        return null;
    }
}
