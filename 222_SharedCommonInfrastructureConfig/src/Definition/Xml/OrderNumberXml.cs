/*
 * XML shape of one order number: id, type and groupText attributes and its repeated Option child
 * elements. Both the PrimaryOrderNumber and AdditionalOrderNumber elements of ConfigEngineDataXml
 * use this shape.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Xml
{
    public class OrderNumberXml
    {
        [XmlAttribute(AttributeName = "id")]
        public string       Id { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public string       Type { get; set; }

        [XmlAttribute(AttributeName = "groupText")]
        public string       GroupText { get; set; }

        [XmlElement(ElementName = "Option")]        
        public List<OptionXml>  Options { get; set; }

        [XmlAttribute]
        public int              LineNumber { get; set; }
    }
}
