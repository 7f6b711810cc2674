using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainServices.Commons.Extensions
{
    public static class TerminalModuleExtensions
    {
        /// <summary>
        /// Maps each terminal module to its endpoint device; the safe status output module maps to
        /// the _SC device. Unlisted values throw NotSupportedException.
        /// </summary>
        public static EndpointDevice ToEndpointDevice(this TerminalModule terminalModuleType)
        {
            switch (terminalModuleType)
            {
                case TerminalModule.Local: return EndpointDevice.Local;
                case TerminalModule.SafeStatusOutputExtensionModule: return EndpointDevice.SafeStatusOutputExtensionModule_SC;
                case TerminalModule.SensorModuleAnalog: return EndpointDevice.SensorModuleAnalog;
                case TerminalModule.SensorModuleCabinet: return EndpointDevice.SensorModuleCabinet;
                case TerminalModule.SensorModuleCabinetProfisafe: return EndpointDevice.SensorModuleCabinetProfisafe;
                case TerminalModule.SensorModuleExternal: return EndpointDevice.SensorModuleExternal;
                case TerminalModule.SensorModuleHousing: return EndpointDevice.SensorModuleHousing;
                case TerminalModule.SensorModuleHousingProfisafe: return EndpointDevice.SensorModuleHousingProfisafe;
                default: throw new System.NotSupportedException($"Terminal module type: {terminalModuleType} is not supported");
            }
        }
    }
}
