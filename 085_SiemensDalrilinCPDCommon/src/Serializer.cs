// Missing type of this part, written from its callers (Utility's string serialization, the UL report's stored texts): JSON through System.Text.Json.
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Serializes objects to JSON strings and back, with enums as numbers or, on request, as their names.
    /// </summary>
    public class Serializer
    {
        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions();

        private static readonly JsonSerializerOptions s_OptionsEnumsAsStrings = new JsonSerializerOptions
        {
            Converters = { new JsonStringEnumConverter() }
        };

        public static Serializer Instance { get; } = new Serializer();

        public string Serialize<T>(T toSerialize)
        {
            return Serialize(toSerialize, false);
        }

        public string Serialize<T>(T toSerialize, bool enumsAsStrings)
        {
            return JsonSerializer.Serialize(toSerialize, enumsAsStrings ? s_OptionsEnumsAsStrings : s_Options);
        }

        /// <summary>
        /// A null or empty text gives the default of <typeparamref name="T"/>.
        /// </summary>
        public T Deserialize<T>(string toDeserialize)
        {
            return Deserialize<T>(toDeserialize, false);
        }

        public T Deserialize<T>(string toDeserialize, bool enumsAsStrings)
        {
            if (string.IsNullOrEmpty(toDeserialize))
            {
                return default;
            }

            return JsonSerializer.Deserialize<T>(toDeserialize, enumsAsStrings ? s_OptionsEnumsAsStrings : s_Options);
        }

        public bool IsSerializationException(Exception ex)
        {
            return ex is JsonException or NotSupportedException;
        }
    }
}
