/*
 * JSON-bound message carrying action, value and callback text under lowercase property names.
 */
using System.Text.Json.Serialization;

namespace Siemens.Dalrilin.Sts.AppContainer.API.InputObjects
{
    public class UserAction
    {
        [JsonPropertyName("action")]
        public string Action { get; set; } = null!;

        [JsonPropertyName("value")]
        public string Value { get; set; } = null!;

        [JsonPropertyName("callback")]
        public string Callback { get; set; } = null!;
    }
}
