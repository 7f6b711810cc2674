using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.DomainServices.Interfaces
{
    /// <summary>
    /// Interface to provide permissible cable length according to FC, motor data, drive system configuration
    /// </summary>
    /// <remarks>(Common across applications OPD, G150, G130, and PDS)</remarks>
    public interface IFCPermissibleCableLengthProvider4DriveSystem
    {
        /// <summary>
        /// returns the permissible cable length for drive system
        /// </summary>
        /// <param name="orderNumberOperations">order number operations for drive system</param>
        /// <param name="lineVoltage">Line voltage</param>
        /// <param name="converterConfigurationStatus">ConfigurationStatus of converter</param>
        /// <param name="isShielded">Shielded status of cable</param>
        /// <returns></returns>
        public int? GetPermissibleCableLength(OrderNumberOperations orderNumberOperations, int lineVoltage, IConfigurationStatus converterConfigurationStatus,bool isShielded);
    }
}
