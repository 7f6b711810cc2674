/*
 * A record holding one advanced-search hit, with its identity, display fields, device types and
 * several rank values. Raw device type names are hidden from JSON, while the list form goes out
 * under "deviceTypeNames" in both serializers.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Cyravex.TstCloud.Business.ProjectionEntities;

[DataContract]
public record AdvancedSearchResultItem
{
    [DataMember(Name = "id")]
    public string? Id { get; set; }

    [DataMember(Name = "name")]
    public string? Name { get; set; }

    [DataMember(Name = "imageUrl")]
    public string? ImageUrl { get; set; }

    [DataMember(Name = "type")]
    public string? Type { get; set; }

    /// <summary>
    /// Without DataMember, DataContract serializers also skip this.
    /// </summary>
    [JsonIgnore]
    public string? DeviceTypeNames { get; set; }

    [DataMember(Name = "deviceTypes")]
    public List<string>? DeviceTypes { get; set; }

    [DataMember(Name = "deviceTypeNames")]
    [JsonPropertyName("deviceTypeNames")]
    public List<string>? DeviceTypeNamesList { get; set; }

    /// <summary>
    /// These ranks lack DataMember, so DataContract serializers omit them, but System.Text.Json
    /// still writes them.
    /// </summary>
    public long SearchRank { get; set; }

    public long ExportMallWeightRank { get; set; }

    public long ArticleTypeWeightRank { get; set; }

    public int RankA { get; set; }

    public int RankB { get; set; }

    public int RankC { get; set; }

    /// <summary>
    /// NotMapped excludes both sustainability URLs from database mapping.
    /// </summary>
    [DataMember]
    [NotMapped]
    public string? SustainabilityUrlEpd { get; set; }

    [DataMember]
    [NotMapped]
    public string? SustainabilityUrlSep { get; set; }
}
