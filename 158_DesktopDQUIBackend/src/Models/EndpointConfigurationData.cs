using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Desktop.DQ.UI.Backend.Models
{
    /// <summary>
    /// Data container for endpoint configuration information.
    /// </summary>
    public record EndpointConfigurationData
    {
        /// <summary>
        /// Gets the device identifier for the module end of the connection.
        /// </summary>
        public string? ModuleEndDeviceId { get; init; }

        /// <summary>
        /// Gets the port on the module end of the connection.
        /// </summary>
        public Port ModuleEndPort { get; init; }

        /// <summary>
        /// Gets the device identifier for the motor end of the connection.
        /// </summary>
        public string? MotorEndDeviceId { get; init; }

        /// <summary>
        /// Gets the port on the motor end of the connection.
        /// </summary>
        public Port MotorEndPort { get; init; }
    }
}
