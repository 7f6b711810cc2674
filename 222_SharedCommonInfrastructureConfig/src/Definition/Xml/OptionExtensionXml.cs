/*
 * XML shape of an option extension reference, read from its code attribute.
 */
using System.Xml.Serialization;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Xml
{
    public class OptionExtensionXml
    {
        [XmlAttribute(AttributeName = "code")]
        public string   Code { get; set; }
    }
}
