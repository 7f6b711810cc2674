// Missing from the first commit: Groups.xml, the members (order numbers) of each article group (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/Groups")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/Groups", IsNullable = false)]
    public class Groups
    {
        [XmlElement("Group")]
        public GroupsGroup[] Group { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/Groups")]
    public class GroupsGroup
    {
        [XmlAttribute]
        public string GroupName { get; set; }

        [XmlAttribute]
        public string GroupMember { get; set; }
    }
}
