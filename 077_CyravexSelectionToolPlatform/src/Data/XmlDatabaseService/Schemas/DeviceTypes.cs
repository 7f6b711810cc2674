// Missing from the first commit: the root of DeviceTypes.xml (xsd style, as the item class beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/DeviceTypes")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/DeviceTypes", IsNullable = false)]
    public class DeviceTypes
    {
        [XmlElement("DeviceType")]
        public DeviceTypesDeviceType[] DeviceType { get; set; }
    }
}
