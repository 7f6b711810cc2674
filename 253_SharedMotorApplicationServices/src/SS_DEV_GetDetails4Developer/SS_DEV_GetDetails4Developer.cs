using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer
{
    /// <summary>Main service, that must be used for calculating or reading data from DB for DEV-UI.
    /// <p>This class contains the main service related to the SS_DEV_GetDetails4Developer input and result. It does not contain the implementation, but sets parameters for the service job.</p>
    /// </summary>
    public class SS_DEV_GetDetails4Developer : ServiceBaseEx<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>
    {
        public SS_DEV_GetDetails4Developer
            ( IServiceJobEx <DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>     serviceJob,
              IServiceInfrastructure                                                            serviceInfrastructure)
        : base (serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }

        /// <summary>
        /// Caps the service's request table at five entries.
        /// </summary>
        private const int MaxRequestTableSize = 5;
    }
}
