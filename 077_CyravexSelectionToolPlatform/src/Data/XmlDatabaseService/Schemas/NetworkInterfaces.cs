// Missing from the first commit: the root of NetworkInterfaces.xml (its item class stands beside it) (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/NetworkInterfaces")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/NetworkInterfaces", IsNullable = false)]
    public class NetworkInterfaces
    {
        [XmlElement("NetworkInterface")]
        public NetworkInterfacesNetworkInterface[] NetworkInterface { get; set; } = [];
    }
}
