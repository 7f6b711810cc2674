// Missing from the first commit: AreasAssignments.xml, the group of each graphic area (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/AreasAssignments")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/AreasAssignments", IsNullable = false)]
    public class AreasAssignments
    {
        [XmlElement("AreasAssignment")]
        public AreasAssignmentsAreasAssignment[] AreasAssignment { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/AreasAssignments")]
    public class AreasAssignmentsAreasAssignment
    {
        [XmlAttribute]
        public string AreaName { get; set; }

        [XmlAttribute]
        public string GroupName { get; set; }
    }
}
