/*
 * Holds an optional identifier, name and description for a life cycle. Each key may be absent on
 * read and is omitted on write while its value is null.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;

using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Required = Newtonsoft.Json.Required;
using System.ComponentModel.DataAnnotations;

public class LifeCycle
{
    /// <summary>
    /// An absent id leaves null here, not Guid.Empty.
    /// </summary>
    [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Guid? Id { get; set; }

    [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? Name { get; set; }

    [JsonProperty("description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? Description { get; set; }
}
