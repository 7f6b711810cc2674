/*
 * Records one change to a project: when it happened, who made it and through which application,
 * plus optional info and the affected element. The first three keys must be present and non-null
 * when read.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;

using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Required = Newtonsoft.Json.Required;

public class ProjectHistoryEntry
{
    [JsonProperty("changed_at", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public DateTimeOffset ChangedAt { get; set; }

    [JsonProperty("user", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public string? User { get; set; }

    [JsonProperty("application", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Application Application { get; set; }

    /// <summary>
    /// This key and AffectedElement must appear, but null is accepted and written back as null.
    /// </summary>
    [JsonProperty("info", Required = Required.AllowNull)]
    public string? Info { get; set; }

    [JsonProperty("affected_element", Required = Required.AllowNull)]
    public string? AffectedElement { get; set; }

}
