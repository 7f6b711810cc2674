// Missing from the first commit: the root of PinAssignments.xml (its item class stands beside it) (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/PinAssignments")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/PinAssignments", IsNullable = false)]
    public class PinAssignments
    {
        [XmlElement("PinAssignment")]
        public PinAssignmentsPinAssignment[] PinAssignment { get; set; } = [];
    }
}
