// Missing from the first commit: SlotAssignments.xml, the modules (order numbers) that fit the slots of a rack info (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/SlotAssignments")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/SlotAssignments", IsNullable = false)]
    public class SlotAssignments
    {
        [XmlElement("SlotAssignment")]
        public SlotAssignmentsSlotAssignment[] SlotAssignment { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/SlotAssignments")]
    public class SlotAssignmentsSlotAssignment
    {
        [XmlAttribute]
        public int RackInfoID { get; set; }

        [XmlAttribute]
        public string ModuleMlfb { get; set; }
    }
}
