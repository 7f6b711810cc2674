/*
 * Describes one entry of an exchange file's history: which application acted, when, and what it
 * did. Reading fails unless all three keys are present and non-null.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;

using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Required = Newtonsoft.Json.Required;
using System.ComponentModel.DataAnnotations;

public class ExchangeFileHistoryEntry
{
    /// <summary>
    /// StringEnumConverter writes this value by its name rather than its number.
    /// </summary>
    [JsonProperty("application", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Application Application { get; set; }

    [JsonProperty("timestamp", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public DateTimeOffset Timestamp { get; set; }

    [JsonProperty("action", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Action Action { get; set; }
}
