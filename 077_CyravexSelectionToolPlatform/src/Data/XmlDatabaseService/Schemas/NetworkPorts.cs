// Missing from the first commit: the root of NetworkPorts.xml (its item class stands beside it) (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/NetworkPorts")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/NetworkPorts", IsNullable = false)]
    public class NetworkPorts
    {
        [XmlElement("NetworkPort")]
        public NetworkPortsNetworkPort[] NetworkPort { get; set; } = [];
    }
}
