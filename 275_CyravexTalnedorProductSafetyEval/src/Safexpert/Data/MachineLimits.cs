// Missing class of the exchange file (written from Measure, after Hazard and LifeCycle): the machine limits a measure refers to.
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;

using System;
using Newtonsoft.Json;
using Required = Newtonsoft.Json.Required;

/// <summary>
/// Optional reference to the machine limits. Null members are left out of the JSON, and absent keys
/// read back as null.
/// </summary>
public class MachineLimits
{
    [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Guid? Id { get; set; }

    [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? Name { get; set; }

    [JsonProperty("description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? Description { get; set; }
}
