/*
 * XML shape of one consequence with id, value, type and primary attributes, all raw strings;
 * ConsequenceDef holds the typed form.
 */
using System.Xml.Serialization;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Xml
{
    public class ConsequenceXml
    {
        [XmlAttribute(AttributeName = "id")]
        public string   Id { get; set; }

        [XmlAttribute(AttributeName = "value")]
        public string   Value { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public string   Type { get; set; }

        [XmlAttribute(AttributeName = "primary")]
        public string   Primary { get; set; }

        /// <summary>
        /// Bound to an attribute named LineNumber, since no name is given.
        /// </summary>
        [XmlAttribute]
        public int      LineNumber { get; set; }
    }
}
