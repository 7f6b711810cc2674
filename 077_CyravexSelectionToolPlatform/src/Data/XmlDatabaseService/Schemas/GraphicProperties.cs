// Missing from the first commit: the root of GraphicProperties.xml (its item class stands beside it) (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/GraphicProperties")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/GraphicProperties", IsNullable = false)]
    public class GraphicProperties
    {
        [XmlElement("GraphicProperty")]
        public GraphicPropertiesGraphicProperty[] GraphicProperty { get; set; } = [];
    }
}
