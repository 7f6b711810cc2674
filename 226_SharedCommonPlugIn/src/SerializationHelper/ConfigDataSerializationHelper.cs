using System;
using System.Collections.Generic;

using Shared.Common.DomainModel.Commons;

using System.IO;
using System.Xml.Serialization;
using System.Xml;

#nullable enable

namespace Shared.Common.PlugIn.SerializationHelper
{
    /// <summary>
    /// Helper for serialization of ConfigData
    /// </summary>
    public static class ConfigDataSerializationHelper
    {
        /// <summary>
        /// Serializes the ConfigEngine Consequence pairs as xml string
        /// </summary>
        /// <param name = "configConsequences" > The ConfigEngine Consequences to serialize</param>
        /// <returns>The Serialized Pairs as Xml-String</returns>
        public static string SerializeConfigEngineConsequences(IDictionary<string, object> configConsequences)
        {
            // Each entry keeps its key; the option name is always written empty, so only the value
            // survives the round trip.
            var list = new List<SerializableKeyValuePair<string, SerializableConsequence>>();

            if (configConsequences != null)
            {
                foreach (var pair in configConsequences)
                {
                    // Null values are dropped entirely, so after deserializing those keys are
                    // absent rather than mapped to null.
                    switch (pair.Value)
                    {
                        // WARNING: You can't combine the next 2 cases yet the serialization doesn't work for lists with casting them to object upfront
                        case List<int> optionLimits:
                            // Integer lists go into the typed array field because the serializer
                            // cannot write a List<int> held as plain object.
                            list.Add(new SerializableKeyValuePair<string, SerializableConsequence>(pair.Key, new SerializableConsequence(string.Empty, null, optionLimits.ToArray())));
                            break;
                        case null:
                            continue;
                        default:
                            list.Add(new SerializableKeyValuePair<string, SerializableConsequence>(pair.Key, new SerializableConsequence(string.Empty, pair.Value)));
                            break;
                    }
                }
            }

            // No indentation or line breaks, so the stored XML stays on one compact line.
            var settings = new XmlWriterSettings
            {
                Indent = false,
                NewLineChars = string.Empty,
                NewLineHandling = NewLineHandling.None
            };

            using var stringWriter = new StringWriter();
            using var xmlWriter = XmlWriter.Create(stringWriter, settings);
            var serializer =
                new XmlSerializer(typeof(List<SerializableKeyValuePair<string, SerializableConsequence>>));
            serializer.Serialize(xmlWriter, list);
            // The string is read before the writer is closed; the writer flushes on close, so any
            // output still buffered at this point is not in the result.
            var serialized = stringWriter.ToString();
            xmlWriter.Close();

            return serialized;
        }

        [Serializable]
        public class SerializableConsequence
        {
            /// <summary>
            /// Target constraint, that defines object
            /// </summary>
            public string OptionName { get; set; }

            /// <summary>
            /// Definition of consequence, that can be assigned for object
            /// </summary>
            public object? Limit { get; set; }

            /// <summary>
            /// Additional array field for limit case
            /// </summary>
            [XmlArrayItem]
            public int[]? LimitIntArray { get; set; }

            /// <summary>
            /// Serilizable object with one Consequence and named constraint
            /// </summary>
            public SerializableConsequence()
            {
                OptionName = string.Empty;
            }

            /// <summary>
            /// Serilizable object with one Consequence and named constraint
            /// </summary>
            /// <param name="optionName">Name of the constraint</param>
            /// <param name="limit">Named consequence</param>
            /// <param name="limitIntArray">Additional array field for constraint object</param>
            public SerializableConsequence(string optionName, object? limit, int[]? limitIntArray = null)
            {
                OptionName = optionName;
                Limit = limit;
                LimitIntArray = limitIntArray;
            }
        }

        /// <summary>
        /// Deserializes a ConfigEngine Consequences Xml as dictionary.
        /// </summary>
        /// <param name="serializedConfigConsequences">The list of serialized ConfigEngine Consequences.</param>
        /// <returns>The deserialized ConfigEngine Consequences as dictionary</returns>
        public static Dictionary<string, object?> DeserializeConfigEngineConsequences(string serializedConfigConsequences)
        {
            // Empty or malformed input makes Deserialize throw rather than return an empty result.
            List<SerializableKeyValuePair<string, SerializableConsequence>>? list = null;
            var serializer =
                new XmlSerializer(typeof(List<SerializableKeyValuePair<string, SerializableConsequence>>));

            using (var reader = new StringReader(serializedConfigConsequences))
            {
                list = serializer.Deserialize(reader) as List<SerializableKeyValuePair<string, SerializableConsequence>>;
            }

            // Guards against a null result so the loop below always has a list.
            if (list == null)
            {
                list = new List<SerializableKeyValuePair<string, SerializableConsequence>>();
            }

            // A duplicate key in the XML makes Add throw.
            var result = new Dictionary<string, object?>();
            foreach (var pair in list)
            {
                // An integer array takes priority over Limit and comes back as List<int>,
                // mirroring how the serializer wrote it.
                int[]? options = pair.Value?.LimitIntArray; // Supporting multi-select constraints
                if (options != null)
                {
                    result.Add(pair.Key, new List<int>(options));
                }
                else
                {
                    // A missing consequence element yields a null value under its key.
                    result.Add(pair.Key, pair.Value?.Limit); // This counts for BlockState too
                }
            }

            return result;
        }
    }
}
