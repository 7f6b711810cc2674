// Missing from the first commit: the root of GraphicTemplatesAreas.xml (its item class stands beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/GraphicTemplatesAreas")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/GraphicTemplatesAreas", IsNullable = false)]
    public class GraphicTemplatesAreas
    {
        [XmlElement("GraphicTemplatesArea")]
        public GraphicTemplatesAreasGraphicTemplatesArea[] GraphicTemplatesArea { get; set; } = [];
    }
}
