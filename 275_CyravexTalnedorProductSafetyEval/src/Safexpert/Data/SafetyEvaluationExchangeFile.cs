/*
 * Forms the root of the exchange document, with schema details, format, projects and history. It
 * turns itself into JSON text and back, and nested types are handled through their own attributes.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Required = Newtonsoft.Json.Required;


public class SafetyEvaluationExchangeFile
{
    /// <summary>
    /// A new instance carries this default version string unless the JSON supplies one.
    /// </summary>
    [JsonProperty("schema_version", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public string SchemaVersion { get; set; } = "0.0.4";

    [JsonProperty("id", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public Guid Id { get; set; }

    [JsonProperty("schema", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? Schema { get; set; }

    [JsonProperty("format", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Format Format { get; set; }

    /// <summary>
    /// A missing or null key leaves the initial empty list in place, for this list and for the
    /// history list alike, so neither is null right after FromJson.
    /// </summary>
    [JsonProperty("projects", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public IList<Project>? Projects { get; set; } = new List<Project>();


    [JsonProperty("exchange_file_history", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public IList<ExchangeFileHistoryEntry>? ExchangeFileHistory { get; set; } = new List<ExchangeFileHistoryEntry>();

    public string ToJson()
    {
        // Registering the converter writes every enum by name, including those without their own
        // converter attribute.
        var serializerSettings = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() }
        };

        return JsonConvert.SerializeObject(this, serializerSettings);
    }

    public static SafetyEvaluationExchangeFile FromJson(string data)
    {
        var serializerSettings = new JsonSerializerSettings();

        // Returns null when data is the JSON literal null.
        var realObject = JsonConvert.DeserializeObject<SafetyEvaluationExchangeFile>(data, serializerSettings);

        return realObject;
    }
}
