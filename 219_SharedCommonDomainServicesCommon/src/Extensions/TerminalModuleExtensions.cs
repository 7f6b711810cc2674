/*
 * Maps each terminal module type to the endpoint device of the same name.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainServices.Commons.Extensions
{
    public static class TerminalModuleExtensions
    {
        /// <summary>
        /// Uses one return per case, so the eight listed values map and any other value throws.
        /// </summary>
        public static EndpointDevice ToEndpointDevice(this TerminalModule terminalModuleType)
        {
            switch (terminalModuleType)
            {
                case TerminalModule.TM15: return EndpointDevice.TM15;
                case TerminalModule.TM31: return EndpointDevice.TM31;
                case TerminalModule.TM41: return EndpointDevice.TM41;
                case TerminalModule.TM54F: return EndpointDevice.TM54F;
                case TerminalModule.TM120: return EndpointDevice.TM120;
                case TerminalModule.TM150: return EndpointDevice.TM150;
                case TerminalModule.TM15_DIDO: return EndpointDevice.TM15_DIDO;
                case TerminalModule.TM41_3: return EndpointDevice.TM41_3;
                // Any value not listed above, including an undefined integer cast to the enum,
                // raises NotSupportedException instead of falling back to a default device.
                default: throw new System.NotSupportedException($"Terminal module type: {terminalModuleType} is not supported");
            }
        }
    }
}
