/*
 * Describes a project with its identity, change metadata, optional history and its list of hazard
 * zones. Reading requires id, name, description, project number, last change time and hazard zones
 * to be present and non-null.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Required = Newtonsoft.Json.Required;

public class Project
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

    [JsonProperty("project_number", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public string? ProjectNumber { get; set; }

    [JsonProperty("last_changed", Required = Required.Always)]
    [Required(AllowEmptyStrings = true)]
    public DateTimeOffset LastChanged { get; set; }

    /// <summary>
    /// Optional key, left out of the output while null, like the history list below.
    /// </summary>
    [JsonProperty("last_changed_by", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string? LastChangedBy { get; set; }

    [JsonProperty("project_history", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public IList<ProjectHistoryEntry>? ProjectHistory { get; set; }

    /// <summary>
    /// Starts as an empty list so that a new project serializes. Setting it to null makes
    /// serialization throw, because Always also forbids null on write, and it also fails
    /// validation.
    /// </summary>
    [JsonProperty("hazard_zones", Required = Required.Always)]
    [Required]
    public IList<HazardZone> HazardZones { get; set; } = new List<HazardZone>();

}
