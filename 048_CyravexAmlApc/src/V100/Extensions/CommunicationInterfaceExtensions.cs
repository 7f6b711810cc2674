/*
 * Replaces the external interfaces of a V100 communication interface with a single logical
 * endpoint.
 */
namespace Cyravex.Aml.Apc.V100.Extensions;

using Cyravex.Aml.Common.Schema;

public static class CommunicationInterfaceExtensions
{
    public static void ReplaceLogicalEndpoint(this Interface.ICommunicationInterface communicationInterface, Common.Interface.ILogicalEndpoint endpoint)
    {
        // Only the V100 implementation passes this cast; any other ICommunicationInterface throws
        // InvalidCastException.
        var subType = (Implementation.CommunicationInterface)communicationInterface;
        subType.ExternalInterface = [(InterfaceClassType)endpoint];
    }
}
