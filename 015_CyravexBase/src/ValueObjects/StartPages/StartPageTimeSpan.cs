/*
 * A from-to period; with System.Text.Json a missing bound stays open as MinValue or MaxValue,
 * while DataContractSerializer skips these initializers.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Cyravex.Base.ValueObjects.StartPages;

[DataContract]
public class StartPageTimeSpan
{
    [JsonPropertyName("from")]
    [DataMember(Name = "from")]
    public DateTime From { get; set; } = DateTime.MinValue;

    [JsonPropertyName("to")]
    [DataMember(Name = "to")]
    public DateTime To { get; set; } = DateTime.MaxValue;
}
