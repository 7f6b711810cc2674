using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;

namespace Shared.Axis.ApplicationServices.VS_ValidateMotorGearbox
{
    using Shared.Common.ApplicationServices.Commons.TaskScheduling;

    /// <summary>
    /// Defines the <see cref="VS_ValidateMotorGearbox" />.
    /// </summary>
    public class VS_ValidateMotorGearbox : ServiceBaseEx<ValidateMotorGearboxInput, ValidateMotorGearboxResult>
    {
        /// <summary>
        /// Defines the <see cref="MaxRequestTableSize" />.
        /// </summary>
        private const int MaxRequestTableSize = 25;

        /// <summary>
        /// Initializes a new instance of the <see cref="VS_ValidateMotorGearbox"/> class.
        /// </summary>
        /// <param name="serviceInfrastructure">The serviceInfrastructure<see cref="IServiceInfrastructure"/>.</param>
        public VS_ValidateMotorGearbox(IServiceJobEx<ValidateMotorGearboxInput, ValidateMotorGearboxResult> serviceJob,
                                       IServiceInfrastructure serviceInfrastructure)
             : base(serviceJob, serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
        {
        }
    }
}
