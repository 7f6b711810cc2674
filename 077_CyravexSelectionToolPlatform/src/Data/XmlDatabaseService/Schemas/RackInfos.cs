// Missing from the first commit: RackInfos.xml, the slots of the racks per rack order number (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/RackInfos")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/RackInfos", IsNullable = false)]
    public class RackInfos
    {
        [XmlElement("RackInfo")]
        public RackInfosRackInfo[] RackInfo { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/RackInfos")]
    public class RackInfosRackInfo
    {
        [XmlAttribute]
        public int RackInfoID { get; set; }

        [XmlAttribute]
        public string RackMlfb { get; set; }

        [XmlAttribute]
        public string RackType { get; set; }

        [XmlAttribute]
        public string DeviceType { get; set; }

        [XmlAttribute]
        public string SlotName { get; set; }

        [XmlAttribute]
        public int SlotSort { get; set; }
    }
}
