/*
 * Stores the inputs and outcome of a safety integrity level rating. Revision and required level
 * must be present with values, while the risk parameters and reached level must appear as keys but
 * may be null.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Required = Newtonsoft.Json.Required;
using System.ComponentModel.DataAnnotations;

public class SafetyIntegrityLevel
{
    /// <summary>
    /// Written and read by name through the converter.
    /// </summary>
    [JsonProperty("revision", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    [JsonConverter(typeof(StringEnumConverter))]
    public SafetyIntegrityLevelRevision Revision { get; set; }

    [JsonProperty("severity", Required = Required.AllowNull)]
    public SafetyIntegrityLevelSeverity? Severity { get; set; }

    [JsonProperty("exposure", Required = Required.AllowNull)]
    public SafetyIntegrityLevelExposure? Exposure { get; set; }

    /// <summary>
    /// Nullable, so null stays distinct from false and is written out as null.
    /// </summary>
    [JsonProperty("reduced_exposure", Required = Required.AllowNull)]
    public bool? ReducedExposure { get; set; }

    [JsonProperty("probability", Required = Required.AllowNull)]
    public SafetyIntegrityLevelProbability? Probability { get; set; }

    [JsonProperty("precautions", Required = Required.AllowNull)]
    public SafetyIntegrityLevelPrecautions? Precautions { get; set; }

    /// <summary>
    /// Must be present and non-null on read.
    /// </summary>
    [JsonProperty("required_level", Required = Required.Always)]
    public SafetyIntegrityLevelLevel RequiredLevel { get; set; }

    [JsonProperty("reached_level", Required = Required.AllowNull)]
    public SafetyIntegrityLevelLevel? ReachedLevel { get; set; }

}
