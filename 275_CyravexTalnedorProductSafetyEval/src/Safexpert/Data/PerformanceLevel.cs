/*
 * Stores the inputs and outcome of a performance level rating. The risk parameters and reached
 * level must appear in JSON but may be null, while the required level and revision must be present
 * with values.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Required = Newtonsoft.Json.Required;
using System.ComponentModel.DataAnnotations;

public class PerformanceLevel
{
    [JsonProperty("severity", Required = Required.AllowNull)]
    public PerformanceLevelSeverity? Severity { get; set; }

    [JsonProperty("frequency", Required = Required.AllowNull)]
    public PerformanceLevelFrequency? Frequency { get; set; }

    [JsonProperty("precautions", Required = Required.AllowNull)]
    public PerformanceLevelPrecautions? Precautions { get; set; }

    [JsonProperty("probability", Required = Required.AllowNull)]
    public PerformanceLevelProbability? Probability { get; set; }

    [JsonProperty("required_level", Required = Required.Always)]
    public PerformanceLevelLevel RequiredLevel { get; set; }

    [JsonProperty("reached_level", Required = Required.AllowNull)]
    public PerformanceLevelLevel? ReachedLevel { get; set; }

    /// <summary>
    /// A new instance starts with this revision, so the key is written even if never set. The
    /// converter emits it by name.
    /// </summary>
    [JsonProperty("revision", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    [JsonConverter(typeof(StringEnumConverter))]
    public PerformanceLevelRevision Revision { get; set; } = PerformanceLevelRevision.EnIso13849_1_2015;

}
