/*
 * Base for converters that store a List<T> in the preserved-collection shape: an object whose
 * "$values" array holds the items. Read accepts an optional leading "$type" and ignores its value,
 * and Write emits only "$values". Items are read and written one at a time through the subclass's
 * GetOptions, whose item converter supplies each item's $type.
 */
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

public abstract class SimpleListOfConverter<T> : JsonConverter<List<T>>
{
    protected abstract JsonSerializerOptions GetOptions();

    public override List<T> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // https://devblogs.microsoft.com/dotnet/system-text-json-migrating-to-using-documents/
        // https://devblogs.microsoft.com/dotnet/try-the-new-system-text-json-apis/
        // https://docs.microsoft.com/en-us/dotnet/standard/serialization/system-text-json-converters-how-to?pivots=dotnet-5-0

        // custom value structure from JSON.NET - data meant for other platforms - containing the data with extra properties
        // {
        //    "$type": "System.Collections.Generic.List`1[[SIP.Cyravex.Stx.Model.FeatureFlags.Expressions.IEvaluateable, SIP.Cyravex.Stx.Model]], SIP.Cyravex.Stx.Model",
        //    "$values": [
        //      {
        //        "$type": "SIP.Cyravex.Stx.Model.FeatureFlags.Expressions.NotExpression, SIP.Cyravex.Stx.Model",
        //        "Expression": {
        //          "$type": "SIP.Cyravex.Stx.Model.FeatureFlags.Expressions.AndExpression, SIP.Cyravex.Stx.Model",
        //          "Expressions": {
        //            "$type": "System.Collections.Generic.List`1[[SIP.Cyravex.Stx.Model.FeatureFlags.Expressions.IEvaluateable, SIP.Cyravex.Stx.Model]], SIP.Cyravex.Stx.Model",
        //            "$values": [
        //              {
        //                "$type": "SIP.Cyravex.Stx.Model.FeatureFlags.Conditions.ConfigValueIsTrueCondition, SIP.Cyravex.Stx.Model",
        //                "ConfigKey": "StartQuadatoActivated"
        //              },
        //              {
        //                "$type": "SIP.Cyravex.Stx.Model.FeatureFlags.Conditions.RegionCondition, SIP.Cyravex.Stx.Model",
        //                "Regions": [
        //                  "EU"
        //                ]
        //              }
        //            ]
        //          }
        //        }
        //      }
        //    ]
        //  }

        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException("Start of object expected");
        }

        // The first property must be $type or $values. If $type appears after $values, the reader
        // is not on EndObject at the final check, which then throws.
        reader.Read();
        if (reader.GetString() == "$type")
        {
            // For {"$type":"x","$values":[]} the reader moves from the "$type" name to the "x"
            // string, then to the "$values" name.
            reader.Read(); // skip type string
            reader.Read(); // value - should be start of $values
        }

        if (reader.GetString() != "$values")
        {
            throw new JsonException("$values member name expected.");
        }

        reader.Read();

        if (reader.TokenType != JsonTokenType.StartArray)
        {
            throw new JsonException("Start of array expected.");
        }

        var list = new List<T>();
        // Each Deserialize call leaves the reader on the item's last token. Items that come back
        // null are dropped, so [{...}, null] yields a one-element list.
        while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
        {
            var item = (T)JsonSerializer.Deserialize(ref reader, typeof(T), GetOptions());
            if (item != null)
            {
                list.Add(item);
            }
        }

        // The loop ended on EndArray, and one more Read must land on the wrapper's closing brace.
        reader.Read();

        if (reader.TokenType != JsonTokenType.EndObject)
        {
            throw new JsonException("End of object expected");
        }

        return list;
    }

    public override void Write(Utf8JsonWriter writer, List<T> value, JsonSerializerOptions options)
    {
        // No list-level $type is written, which Read accepts because $type is optional there.
        writer.WriteStartObject();
        writer.WritePropertyName("$values");

        writer.WriteStartArray();
        foreach (var item in value)
        {
            // Each item becomes a new object whose properties are copied from a separately
            // serialized document.
            writer.WriteStartObject();

            // The item converter already writes $type, so the check below normally finds it and
            // adds nothing.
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

        writer.WriteEndObject();
    }
}
