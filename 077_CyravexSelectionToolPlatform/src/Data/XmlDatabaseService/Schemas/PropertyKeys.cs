// Missing from the first commit: PropertyKeys.xml, the unit of each property key (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/PropertyKeys")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/PropertyKeys", IsNullable = false)]
    public class PropertyKeys
    {
        [XmlElement("PropertyKey")]
        public PropertyKeysPropertyKey[] PropertyKey { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/PropertyKeys")]
    public class PropertyKeysPropertyKey
    {
        [XmlAttribute]
        public string PropertyID { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }
    }
}
