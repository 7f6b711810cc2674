/*
 * Exposes the drive-system search job as a service: the injected job and infrastructure go to
 * ServiceBaseEx with normal task priority and a request table size of 5, and the class adds no
 * behaviour.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems
{
    public class SS_FindSuitableDriveSystems : ServiceBaseEx<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>
    {
        const int MaxRequestTableSize = 5;

        #region Constructors

        public SS_FindSuitableDriveSystems(
            IServiceJobEx<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult> serviceJob,
            IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }

        #endregion
    }
}
