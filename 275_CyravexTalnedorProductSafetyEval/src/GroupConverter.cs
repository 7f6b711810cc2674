/*
 * Json.NET converter for GroupBase that stores a "Type" discriminator and uses it when reading to
 * pick Group or TwoChannelGroup. Reading loads the object into a JObject, first rewrites older
 * layouts with TopGroup/BottomGroup into TopChannel/BottomChannel objects, then deserializes the
 * concrete type with settings whose resolver keeps this converter out, avoiding endless recursion.
 * An object without Type is read as Group; an unknown Type throws ArgumentException. Writing
 * reflects over the value's public readable properties, honoring JsonProperty names and
 * per-property JsonConverter attributes.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business;

public class GroupConverter : JsonConverter
{
    private const string GroupTypeProperty = "Type";

    private static readonly JsonSerializerSettings SpecifiedSubclassConversion = new JsonSerializerSettings()
    {
        ContractResolver = new BaseSpecifiedConcreteClassConverter()
    };

    public override bool CanWrite => true;

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(GroupBase);
    }
    

    /// <summary>
    /// Only these two types get a discriminator; any other type is written without one and would
    /// read back as Group.
    /// </summary>
    private static JProperty? GetTypeProperty(Type type)
    {
        if (type == typeof(Group))
        {
            return new JProperty(GroupTypeProperty, "Group");
        }

        if (type == typeof(TwoChannelGroup))
        {
            return new JProperty(GroupTypeProperty, "TwoChannelGroup");
        }

        return null;
    }

    public override object ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        var jo = JObject.Load(reader);
        // Runs before the Type check so both tagged and untagged data get upgraded.
        ConvertOldProjectsWithoutChannels(jo);
        
        if (!jo.TryGetValue(GroupTypeProperty, out var token))
        {
            // support old version from prior alpha versions 
            return JsonConvert.DeserializeObject<Group>(jo.ToString(), SpecifiedSubclassConversion)!;
        }

        switch (token.Value<string>())
        {
            case "Group":
                return JsonConvert.DeserializeObject<Group>(jo.ToString(), SpecifiedSubclassConversion)!;

            case "TwoChannelGroup":
                return JsonConvert.DeserializeObject<TwoChannelGroup>(jo.ToString(), SpecifiedSubclassConversion)!;

            default:
                throw new ArgumentException();
        }
    }

    private static void ConvertOldProjectsWithoutChannels(JObject jo)
    {
        ReplaceGroupToChannel(jo, "TopGroup", nameof(TwoChannelGroup.TopChannel));
        ReplaceGroupToChannel(jo, "BottomGroup", nameof(TwoChannelGroup.BottomChannel));
    }

    /// <summary>
    /// Example: {"TopGroup":{"Name":..}} becomes
    /// {"TopChannel":{"Groups":[{"Name":..,"IsChild":true}]}} and TopGroup is removed. IsChild goes
    /// after the group's first property; an empty group object gets none.
    /// </summary>
    private static void ReplaceGroupToChannel(JObject jo, string groupKey, string channelKey)
    {
        if (!jo.ContainsKey(groupKey))
        {
            return;
        }

        jo[channelKey] = new JObject();
        var token = jo[groupKey];
        var isChildProperty = new JProperty("IsChild", true);
        token?.FirstOrDefault()?.AddAfterSelf(isChildProperty);
        jo[channelKey]!["Groups"] = new JArray(token);
        jo.Remove(groupKey);
    }

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        var type =  GetTypeProperty(value!.GetType());
        var jObject = new JObject();
        if (type != null)
        {
            jObject.Add(type);
        }
        
        // Null values are skipped, so they are left out instead of written as null.
        foreach (var property in value.GetType().GetProperties())
        {
            if (!property.CanRead)
                continue;

            var propertyValue = property.GetValue(value);
            if (propertyValue == null)
                continue;

            var propertyName = (property.GetCustomAttributes(true)
                .FirstOrDefault(a => a is JsonPropertyAttribute) as JsonPropertyAttribute)?.PropertyName ?? property.Name;

            var converterAttribute = property.GetCustomAttributes(true)
                .FirstOrDefault(a => a is JsonConverterAttribute) as JsonConverterAttribute;

            // The attribute's converter writes into a string; an unquoted integer result becomes
            // an int, any other output is kept as its JSON text in a string.
            if (converterAttribute != null && Activator.CreateInstance(converterAttribute.ConverterType) is JsonConverter converter)
            {
                    var stringWriter = new StringWriter();
                    var converterWriter = new JsonTextWriter(stringWriter);
                    converter.WriteJson(converterWriter, propertyValue, serializer);
                    var stringResult = stringWriter.ToString();
                    if (!stringResult.StartsWith("\"") && int.TryParse(stringResult, out var intResult))
                    {
                        propertyValue = intResult;
                    }
                    else
                    {
                        propertyValue = stringResult;
                    }
            }

            // The outer serializer is used, so nested values get its settings and converters.
            jObject.Add(propertyName, JToken.FromObject(propertyValue, serializer));
        }

        jObject.WriteTo(writer);
    }
}
