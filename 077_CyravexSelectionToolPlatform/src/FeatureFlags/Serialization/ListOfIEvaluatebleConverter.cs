/*
 * Converts a list of IEvaluateable expressions to and from a bare JSON array, unlike the
 * $values-wrapped lists that SimpleListOfConverter handles. Each element goes through
 * IEvaluateableConverter, which picks the concrete type from $type on read and adds $type on
 * write.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

public class ListOfIEvaluatebleConverter : JsonConverter<List<IEvaluateable>>
{
    public override List<IEvaluateable> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.StartArray)
        {
            throw new JsonException("Start of array expected.");
        }

        var list = new List<IEvaluateable>();
        // Each Deserialize call consumes one whole element, so the next Read reaches the following
        // element or the closing bracket. Elements whose type cannot be resolved come back null
        // and are kept as null entries.
        while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
        {
            var item = (IEvaluateable)JsonSerializer.Deserialize(ref reader, typeof(IEvaluateable), GetOptions());
            list.Add(item);
        }

        return list;
    }

    private JsonSerializerOptions GetOptions()
    {
        return new JsonSerializerOptions
        {
            Converters =
            {
                new IEvaluateableConverter()
            }
        };
    }

    public override void Write(Utf8JsonWriter writer, List<IEvaluateable> value, JsonSerializerOptions options)
    {
        writer.WriteStartArray();
        foreach (var item in value)
        {
            if (item == null)
            {
                writer.WriteNullValue();
                continue;
            }

            writer.WriteStartObject();


            // IEvaluateableConverter already emits $type here, so the check below normally finds
            // it and does not write the property twice.
            using var element = JsonDocument.Parse(JsonSerializer.Serialize(item, GetOptions()));
            var list = element.RootElement.EnumerateObject().ToList();
            if (list.All(p => !p.NameEquals("$type")))
            {
                writer.WritePropertyName("$type");
                var nameAndAssembly = $"{item.GetType().FullName}, {item.GetType().Assembly.GetName().Name}";
                writer.WriteStringValue(nameAndAssembly);
            }

            foreach (var jsonProperty in list)
            {
                jsonProperty.WriteTo(writer);
            }

            writer.WriteEndObject();
        }

        writer.WriteEndArray();
    }
}
