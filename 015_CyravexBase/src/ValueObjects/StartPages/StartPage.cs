using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Cyravex.Base.ValueObjects.StartPages;

/// <summary>
/// One carousel page: its media content and an optional popup with further information.
/// </summary>
[DataContract]
public class StartPage
{
    [JsonPropertyName("id")]
    [DataMember(Name = "id")]
    public string Id { get; set; }

    [JsonPropertyName("content")]
    [DataMember(Name = "content")]
    public StartPageContent Content { get; set; }

    /// <summary>Path of the page's thumbnail image (the graphic service caches it beside the content).</summary>
    [JsonPropertyName("thumbnail")]
    [DataMember(Name = "thumbnail")]
    public string Thumbnail { get; set; }

    [JsonPropertyName("popup")]
    [DataMember(Name = "popup")]
    public StartPagePopup Popup { get; set; }
}
