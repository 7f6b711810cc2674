/*
 * Deserialization model for one Condition element. Every attribute stays a raw string, and the
 * parser validates and converts them.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using System.Xml.Serialization;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Xml
{
    public class ConditionXml
    {
        [XmlAttribute("op")]
        public string? Operation { get; set; }

        [XmlAttribute("target")]
        public string? Target { get; set; }

        [XmlAttribute("targetId")]
        public string? TargetId { get; set; }

        [XmlAttribute("value")]
        public string? Value { get; set; }

        [XmlAttribute("type")]
        public string? Type { get; set; }

        /// <summary>
        /// Nested Condition elements. The parser uses these only for And, Or, Xor and Not
        /// containers and rejects children under any other operation.
        /// </summary>
        [XmlElement(ElementName = "Condition")]
        public List<ConditionXml>? Conditions { get; set; }

        /// <summary>
        /// The line number in the XML-file.
        /// </summary>
        [XmlAttribute]
        public int LineNumber { get; set; }
    }
}
