/*
 * Nullable float converter. It reads null, missing and unparsable values as null and true and
 * false as 1 and 0. Null and non-finite values are written as JSON null.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Bravaza.CSharpV8.Core.Converters;

public class NullableFloatConverter : JsonConverter<float?>
{
    /// <summary>
    /// True so JSON null reaches Read and maps to a null value.
    /// </summary>
    public override bool HandleNull => true;

    /// <summary>
    /// Numbers are read as double and narrowed, so values beyond float range become infinities,
    /// which Write later turns into null.
    /// </summary>
    public override float? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => reader.TokenType switch
    {
        JsonTokenType.True or JsonTokenType.False => reader.GetBoolean() ? 1.0f : 0.0f,
        JsonTokenType.Number => (float)reader.GetDouble(),
        JsonTokenType.None or JsonTokenType.Null => null,
        _ => ToFloat(reader.GetString())
    };

    public override void Write(Utf8JsonWriter writer, float? value, JsonSerializerOptions options)
    {
        if (value is not null && float.IsFinite(value.Value))
            writer.WriteNumberValue(value.Value);
        else
            writer.WriteNullValue();
    }

    static float? ToFloat(string? text)
    {
        if (text is null)
            return null;
        // NumberStyles.Any with the invariant culture, so "1,5" reads as 15, not 1.5.
        if (float.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var r))
            return r;
        return null;
    }
}
