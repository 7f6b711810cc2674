/*
 * Replaces all external interfaces of a V130 communication interface with the single given
 * endpoint. Both arguments must be the concrete implementation types, or the casts throw
 * InvalidCastException.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Implementation;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V130.Extensions;

public static class CommunicationInterfaceExtensions
{
    public static void ReplaceLogicalEndpoint(this ICommunicationInterface communicationInterface,
        ILogicalEndpoint endpoint)
    {
        ((CommunicationInterface)communicationInterface).ExternalInterface =
            new[] { (InterfaceClassType)endpoint };
    }
}
