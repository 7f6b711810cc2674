// Missing from the first commit: SlotProperties.xml, key and value properties of the slots of a rack info (port prefix and names, combo ports) (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/SlotProperties")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/SlotProperties", IsNullable = false)]
    public class SlotProperties
    {
        [XmlElement("SlotProperty")]
        public SlotPropertiesSlotProperty[] SlotProperty { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/SlotProperties")]
    public class SlotPropertiesSlotProperty
    {
        [XmlAttribute]
        public int RackInfoID { get; set; }

        [XmlAttribute]
        public string PropertyKey { get; set; }

        [XmlAttribute]
        public string PropertyValue { get; set; }
    }
}
