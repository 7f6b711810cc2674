using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.VS_ValidateDriveSystem
{
    /// <summary>
    /// Validates the dimensioning of the drive system.
    /// </summary>
    public class VS_ValidateDriveSystem : ServiceBaseEx<ValidateDriveSystemInput, ValidateDriveSystemResult>
    {
        /// <summary>
        /// Caps the number of requests held in this service's queue.
        /// </summary>
        private const int MaxRequestTableSize = 25;

        /// <summary>
        /// This constructor only exists due to the fact that there is no 'DataAccess()'-constructor in C#.
        /// </summary>
        public VS_ValidateDriveSystem(IServiceJobEx<ValidateDriveSystemInput, ValidateDriveSystemResult> serviceJob,
                             IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
        {
        }
    }
}
