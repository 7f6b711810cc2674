/*
 * Turns a DRIVE-CLiQ endpoint into JSON in two parts. Its ordinary members go through a default
 * serializer, and its property storage is written as a separate JSON object keyed by descriptor
 * key. Reading reverses this, using a descriptor table built once by reflection over the public
 * static fields of EndpointProperties. Each stored value is rebuilt in the type its descriptor
 * declares.
 */
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainModel.Endpoints;

/// <summary>
/// Writes and reads a <see cref="DriveCliqEndpoint"/> as JSON. Its additional properties are written as an object
/// "key: value" and read back with the value types of the descriptors in <see cref="EndpointProperties"/>;
/// keys without a descriptor are skipped.
/// </summary>
public class DriveCliqEndpointJsonConverter : JsonConverter<DriveCliqEndpoint>
{
    private const string AdditionalPropsName = nameof(DriveCliqEndpoint.AdditionalProps);

    /// <summary>
    /// OfType drops static fields that are not descriptors. ToDictionary throws during type
    /// initialization if two descriptors share a key.
    /// </summary>
    private static readonly Dictionary<string, PropertyDescriptor> Descriptors = typeof(EndpointProperties)
        .GetFields(BindingFlags.Public | BindingFlags.Static)
        .Select(field => field.GetValue(null))
        .OfType<PropertyDescriptor>()
        .ToDictionary(descriptor => descriptor.Key);

    // The endpoint's own members go through a serializer without this converter.
    private static readonly JsonSerializer Plain = JsonSerializer.CreateDefault();

    public override void WriteJson(JsonWriter writer, DriveCliqEndpoint value, JsonSerializer serializer)
    {
        if (value is null)
        {
            writer.WriteNull();
            return;
        }

        // The record copy with AdditionalProps set to null keeps the storage out of the plain
        // serialization, so its slot can be filled separately below.
        var json = JObject.FromObject(value with { AdditionalProps = null }, Plain);
        var additionalProps = new JObject();
        foreach (var (descriptor, propertyValue) in value.AdditionalProps ?? new PropertyStorage())
        {
            // A null value becomes an explicit JSON null, so its key still appears in the written
            // object.
            additionalProps[descriptor.Key] = propertyValue is null ? JValue.CreateNull() : JToken.FromObject(propertyValue, Plain);
        }

        // This assignment replaces anything the plain serializer wrote under that name. A missing
        // storage still produces an empty object.
        json[AdditionalPropsName] = additionalProps;
        json.WriteTo(writer);
    }

    public override DriveCliqEndpoint ReadJson(JsonReader reader, Type objectType, DriveCliqEndpoint existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
        {
            return null;
        }

        var json = JObject.Load(reader);
        // A missing or non-object entry yields null, which the loop below treats as having no
        // properties.
        var additionalProps = json[AdditionalPropsName] as JObject;
        // The entry is removed first so the plain deserializer never tries to bind it to the
        // storage member.
        json.Remove(AdditionalPropsName);
        var endpoint = json.ToObject<DriveCliqEndpoint>(Plain);

        var props = new List<KeyValuePair<PropertyDescriptor, object>>();
        foreach (var property in additionalProps?.Properties() ?? Enumerable.Empty<JProperty>())
        {
            // Keys without a descriptor are dropped without error. A known key has its token
            // converted to the value type its descriptor declares.
            if (Descriptors.TryGetValue(property.Name, out var descriptor))
            {
                props.Add(new(descriptor, property.Value.ToObject(descriptor.ValueType, Plain)));
            }
        }

        // The endpoint always gets a storage, which is empty when no known keys were read.
        return endpoint with { AdditionalProps = new PropertyStorage(props) };
    }
}
