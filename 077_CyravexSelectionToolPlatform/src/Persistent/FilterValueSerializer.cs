// Stores a configurator's filter values (name -> value) in one article property string, written from its callers (269 Dalrilin persistence).
using System.Text.Json;
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Platform.Persistent;

public class FilterValueSerializer : IFilterValueSerializer
{
    public string Serialize(Dictionary<string, string> values) => JsonSerializer.Serialize(values ?? new Dictionary<string, string>());

    /// <summary>An empty string gives no values.</summary>
    public Dictionary<string, string> Deserialize(string value) =>
        string.IsNullOrWhiteSpace(value)
            ? new Dictionary<string, string>()
            : JsonSerializer.Deserialize<Dictionary<string, string>>(value) ?? new Dictionary<string, string>();
}
