/*
 * Proxy port interface for V140, built directly on the schema interface type. It is tagged with
 * the port interface role path, while its base class path names the proxy interface class.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V140.Implementation;

[RefRoleClass("AutomationProjectConfigurationInterfaceClassLib/CommunicationPortInterface")]
[ApcVersion(ApcVersion.V140)]
internal class CommunicationPortProxyInterface : InterfaceClassType, ICommunicationPortInterface
{
    public CommunicationPortProxyInterface()
    {
        Attribute = [];
        RefBaseClassPath = "AutomationProjectConfigurationInterfaceClassLib/CommunicationPortProxyInterface";
    }
}
