using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Cyravex.Base.ValueObjects.StartPages;

/// <summary>
/// The start pages shown in the carousel and the localized texts their ids refer to.
/// </summary>
[DataContract]
public class StartPagesCarousel
{
    [JsonPropertyName("pages")]
    [DataMember(Name = "pages")]
    public List<StartPage> Pages { get; set; } = new();

    [JsonPropertyName("texts")]
    [DataMember(Name = "texts")]
    public List<StartPageText> Texts { get; set; } = new();
}
