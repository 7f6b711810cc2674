/*
 * Defines the logical endpoint interface class that IO systems, nodes and subnets expose. It
 * starts with no attributes and the LogicalEndPoint base class path.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    [RefRoleClass("CommunicationInterfaceClassLib/LogicalEndPoint")]
    [ApcVersion(ApcVersion.V100)]
    internal class LogicalEndpoint : InterfaceClassType, ILogicalEndpoint
    {
        public LogicalEndpoint()
        {
            Attribute = [];

            RefBaseClassPath = "CommunicationInterfaceClassLib/LogicalEndPoint";
        }
    }
}
