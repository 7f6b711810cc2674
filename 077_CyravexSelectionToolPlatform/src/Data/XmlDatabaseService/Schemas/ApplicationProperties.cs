// Missing from the first commit: ApplicationProperties.xml, key and value pairs of the application per id (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/ApplicationProperties")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/ApplicationProperties", IsNullable = false)]
    public class ApplicationProperties
    {
        [XmlElement("ApplicationProperty")]
        public ApplicationPropertiesApplicationProperty[] ApplicationProperty { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/ApplicationProperties")]
    public class ApplicationPropertiesApplicationProperty
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string Key { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }
}
