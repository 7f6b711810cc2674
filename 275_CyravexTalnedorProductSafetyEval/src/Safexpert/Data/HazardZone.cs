// Missing class of the exchange file (written from Export, Import and Project): a hazard zone with its safety measures.
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Required = Newtonsoft.Json.Required;

/// <summary>
/// A hazard zone of a project; one area of the safety evaluation. Id, name, description and the
/// measure list are mandatory keys.
/// </summary>
public class HazardZone
{
    [JsonProperty("id", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public Guid Id { get; set; }

    [JsonProperty("name", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public string? Name { get; set; }

    [JsonProperty("description", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public string? Description { get; set; }

    [JsonProperty("measures", Required = Required.Always)]
    [Required]
    public IList<Measure> Measures { get; set; } = new List<Measure>();
}
