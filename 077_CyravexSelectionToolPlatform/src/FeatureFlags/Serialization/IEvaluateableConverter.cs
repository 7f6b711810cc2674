using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

// https://github.com/dotnet/runtime/issues/30114

public class IEvaluateableConverter : JsonConverter<IEvaluateable>
{
    public override IEvaluateable Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Utf8JsonReader is a struct, so this copy keeps the start position; the value is read
        // once to find $type and again to deserialize it.
        var tokenStart = reader;
        using var jsonDocument = JsonDocument.ParseValue(ref reader);
        var jsonObject = jsonDocument.RootElement;

        Type type;
        if (jsonObject.TryGetProperty("$type", out var typeToken))
        {
            var typeString = typeToken.GetString();
            type = FeatureSerializationTypeProvider.GetTypeByName(typeString);
        }
        else
        {
            // Without $type, the value is treated like an unknown type.
            type = null;
        }

        // Rewinds to the start of the value for the second read.
        reader = tokenStart;

        // Unknown or blocked type: the value is still consumed so the reader ends past it, and
        // null is returned. ListOfIEvaluatebleConverter keeps such nulls, while
        // SimpleListOfConverter drops them.
        if (type == null)
        {
            _ = JsonSerializer.Deserialize<object>(ref reader);
            return null;
        }

        // Deserializes as the concrete type, so this converter is not re-entered for the top-level
        // value, only for nested IEvaluateable properties.
        return (IEvaluateable)JsonSerializer.Deserialize(ref reader, type, GetOptions());
    }

    private JsonSerializerOptions GetOptions() // we only need to pass along the converters needed for recursion, none of the properties should require custom conversion
    {
        return new JsonSerializerOptions
        {
            Converters =
            {
                new ListOfIEvaluatebleConverter(),
                new IEvaluateableConverter()
            }
        };
    }

    /// <summary>
    /// Serializes with the runtime type so subclass properties appear, then copies them, adding
    /// $type first if missing. For example, a NotExpression in assembly Platform gets
    /// "Cyravex.SelectionTool.Platform.FeatureFlags.Expressions.NotExpression, Platform".
    /// </summary>
    public override void Write(Utf8JsonWriter writer, IEvaluateable value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        using var element = JsonDocument.Parse(JsonSerializer.Serialize(value, value.GetType(), GetOptions()));

        var list = element.RootElement.EnumerateObject().ToList();
        if (list.All(p => !p.NameEquals("$type")))
        {
            writer.WritePropertyName("$type");
            var nameAndAssembly = $"{value.GetType().FullName}, {value.GetType().Assembly.GetName().Name}";
            writer.WriteStringValue(nameAndAssembly);
        }

        foreach (var jsonProperty in list)
        {
            jsonProperty.WriteTo(writer);
        }

        writer.WriteEndObject();
    }
}
