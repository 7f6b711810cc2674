/*
 * Defines the V100 port interface class that a communication port exposes. It starts with no
 * attributes and points at the CommunicationPortInterface base class path.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    [RefRoleClass("AutomationProjectConfigurationInterfaceClassLib/CommunicationPortInterface")]
    [ApcVersion(ApcVersion.V100)]
    internal class CommunicationPortInterface : InterfaceClassType, ICommunicationPortInterface
    {
        public CommunicationPortInterface()
        {
            Attribute = [];
            RefBaseClassPath = "AutomationProjectConfigurationInterfaceClassLib/CommunicationPortInterface";
        }
    }
}
