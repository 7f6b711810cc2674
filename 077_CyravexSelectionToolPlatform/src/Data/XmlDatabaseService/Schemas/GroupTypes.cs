// Missing from the first commit: GroupTypes.xml, the text id of each group type (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/GroupTypes")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/GroupTypes", IsNullable = false)]
    public class GroupTypes
    {
        [XmlElement("GroupType")]
        public GroupTypesGroupType[] GroupType { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/GroupTypes")]
    public class GroupTypesGroupType
    {
        [XmlAttribute]
        public string GroupTypeId { get; set; }

        [XmlAttribute]
        public string TextId { get; set; }
    }
}
