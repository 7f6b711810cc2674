/*
 * Describes a measure by its id, name and description, with nested performance level, safety
 * integrity level, life cycle, hazard and machine limits. Reading fails when the id, name or
 * description key is missing or null.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;

using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Required = Newtonsoft.Json.Required;
using System.ComponentModel.DataAnnotations;

public class Measure
{
    [JsonProperty("id", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public Guid Id { get; set; }

    /// <summary>
    /// AllowEmptyStrings lets validation accept an empty name while still rejecting null.
    /// </summary>
    [JsonProperty("name", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public string? Name { get; set; }

    [JsonProperty("description", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public string? Description { get; set; }

    /// <summary>
    /// AllowNull requires the key to be present but accepts null. A null value is still written out
    /// as null rather than skipped.
    /// </summary>
    [JsonProperty("performance_level", Required = Required.AllowNull)]
    public PerformanceLevel? PerformanceLevel { get; set; }

    [JsonProperty("safety_integrity_level", Required = Required.AllowNull)]
    public SafetyIntegrityLevel? SafetyIntegrityLevel { get; set; }

    /// <summary>
    /// This and the next two objects are omitted from the output while null.
    /// </summary>
    [JsonProperty("life_cycle", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public LifeCycle? LifeCycle { get; set; }

    [JsonProperty("hazard", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Hazard? Hazard { get; set; }

    [JsonProperty("machine_limits", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public MachineLimits? MachineLimits { get; set; }

}
