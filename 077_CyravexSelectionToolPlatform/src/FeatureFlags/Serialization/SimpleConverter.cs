/*
 * Base for converters that write one object and read it back using a fresh options set from
 * GetOptions. That set must not contain the subclass's own converter, or Read and Write would call
 * themselves again instead of letting the default object serializer do the work.
 */
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

public abstract class SimpleConverter<T> : JsonConverter<T>
{
    protected abstract JsonSerializerOptions GetOptions();

    public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        return (T)JsonSerializer.Deserialize(ref reader, typeof(T), GetOptions());
    }

    public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        using var element = JsonDocument.Parse(JsonSerializer.Serialize(value, GetOptions()));

        var list = element.RootElement.EnumerateObject().ToList();
        // $type is added first, as "FullName, AssemblyName", only when the nested serialization
        // did not already emit one.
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
