using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Cyravex.Base.ValueObjects.StartPages;

/// <summary>
/// A text of the start pages by id in one language (two-letter code, see StartPageLanguages).
/// </summary>
[DataContract]
public class StartPageText
{
    [JsonPropertyName("id")]
    [DataMember(Name = "id")]
    public string Id { get; set; }

    [JsonPropertyName("language")]
    [DataMember(Name = "language")]
    public string Language { get; set; }

    [JsonPropertyName("value")]
    [DataMember(Name = "value")]
    public string Value { get; set; }
}
