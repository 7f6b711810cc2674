/*
 * Swaps the logical endpoint of a V120 communication interface by replacing its whole external
 * interface list with a one-element array.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Implementation;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V120.Extensions
{
    public static class CommunicationInterfaceExtensions
    {
        public static void ReplaceLogicalEndpoint(this ICommunicationInterface communicationInterface, ILogicalEndpoint endpoint)
        {
            // Throws InvalidCastException unless both arguments are this library's V120
            // implementation classes.
            var instance = (CommunicationInterface)communicationInterface;
            instance.ExternalInterface = [(InterfaceClassType)endpoint];
        }
    }
}
