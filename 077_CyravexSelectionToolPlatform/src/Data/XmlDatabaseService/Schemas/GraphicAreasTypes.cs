// Missing from the first commit: GraphicAreasTypes.xml, the type of each graphic area (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/GraphicAreasTypes")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/GraphicAreasTypes", IsNullable = false)]
    public class GraphicAreasTypes
    {
        [XmlElement("GraphicAreasType")]
        public GraphicAreasTypesGraphicAreasType[] GraphicAreasType { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/GraphicAreasTypes")]
    public class GraphicAreasTypesGraphicAreasType
    {
        [XmlAttribute]
        public string AreaName { get; set; }

        [XmlAttribute]
        public string AreaType { get; set; }
    }
}
