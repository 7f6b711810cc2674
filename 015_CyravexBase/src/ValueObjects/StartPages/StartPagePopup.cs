/*
 * Serializable start page popup with a headline, a description, and two link texts with their
 * targets. Members are named identically for System.Text.Json and DataContract serialization, and
 * the debugger shows the headline and description.
 */
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Cyravex.Base.ValueObjects.StartPages;

[DataContract]
[DebuggerDisplay("Headline={Headline}, Description={Description}")]
public class StartPagePopup
{
    [JsonPropertyName("description")]
    [DataMember(Name = "description")]
    public string Description { get; set; }

    [JsonPropertyName("goTo")]
    [DataMember(Name = "goTo")]
    public string GoTo { get; set; }

    [JsonPropertyName("goToText")]
    [DataMember(Name = "goToText")]
    public string GoToText { get; set; }

    [JsonPropertyName("headline")]
    [DataMember(Name = "headline")]
    public string Headline { get; set; }

    [JsonPropertyName("url")]
    [DataMember(Name = "url")]
    public string Url { get; set; }

    [JsonPropertyName("urlText")]
    [DataMember(Name = "urlText")]
    public string UrlText { get; set; }
}
