/*
 * Data contract that pairs a language with its description text, serialized under the names
 * Language and Text.
 */
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Services;

[DataContract]
public class DriveTrainDescriptionText
{
    [DataMember(Name = "Language")]
    public string Language { get; set; }

    [DataMember(Name = "Text")]
    public string Text { get; set; }
}
