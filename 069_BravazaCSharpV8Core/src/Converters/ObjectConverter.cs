/*
 * Maps JSON tokens to plain CLR values: booleans, doubles, strings, JsonElement for objects and
 * arrays, and null. Writing handles only string, int, double and bool, and anything else becomes
 * JSON null.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Bravaza.CSharpV8.Core.Converters;

public class ObjectConverter : JsonConverter<object>
{
    public override bool HandleNull => true;

    /// <summary>
    /// Every number is read as a double; objects and arrays are read as a JsonElement;
    /// string and other tokens go to GetString.
    /// </summary>
    public override object? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => reader.TokenType switch
    {
        JsonTokenType.True or JsonTokenType.False => reader.GetBoolean(),
        JsonTokenType.Number => reader.GetDouble(),
        JsonTokenType.Null => reader.GetString(),
        JsonTokenType.None => null,
        JsonTokenType.StartObject or JsonTokenType.StartArray => JsonElement.ParseValue(ref reader),
        _ => reader.GetString()
    };

    /// <summary>
    /// Types outside the four cases, such as long, float or nested objects, all fall to the default
    /// case and are written as null.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
    {
        switch (value)
        {
            case string x:
                writer.WriteStringValue(x);
                break;
            case int x:
                writer.WriteNumberValue(x);
                break;
            case double x:
                // Non-finite doubles are written as the invariant strings "NaN", "Infinity" or
                // "-Infinity". Read gives these back as strings, not as doubles.
                if (double.IsFinite(x))
                    writer.WriteNumberValue(x);
                else
                    writer.WriteStringValue(x.ToString(CultureInfo.InvariantCulture));
                break;
            case bool x:
                writer.WriteBooleanValue(x);
                break;
            default:
                writer.WriteNullValue();
                break;
        }
    }
}
