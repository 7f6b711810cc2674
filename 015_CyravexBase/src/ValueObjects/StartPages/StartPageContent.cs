/*
 * Serializable start page content entry whose members use the same camelCase names for both
 * System.Text.Json and DataContract serialization.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Cyravex.Base.ValueObjects.StartPages;

[DataContract]
public class StartPageContent
{
    [JsonPropertyName("group")]
    [DataMember(Name = "group")]
    public string Group { get; set; }

    [JsonPropertyName("source")]
    [DataMember(Name = "source")]
    public string Source { get; set; }

    [JsonPropertyName("subTitle")]
    [DataMember(Name = "subTitle")]
    public string SubTitle { get; set; }

    [JsonPropertyName("title")]
    [DataMember(Name = "title")]
    public string Title { get; set; }

    /// <summary>
    /// DataContractSerializer skips initializers, so only System.Text.Json keeps Unknown for a
    /// missing mediaType; with DataContractSerializer it becomes the enum's zero value.
    /// </summary>
    [JsonPropertyName("mediaType")]
    [DataMember(Name = "mediaType")]
    public StartPageTypes MediaType { get; set; } = StartPageTypes.Unknown;
}
