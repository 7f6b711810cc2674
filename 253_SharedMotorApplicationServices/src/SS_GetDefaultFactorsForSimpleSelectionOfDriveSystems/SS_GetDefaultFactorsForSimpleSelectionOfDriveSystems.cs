/*
 * Exposes the default factor calculation as a service that runs the injected job at normal task
 * priority with a request table size of MaxRequestTableSize.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems
{
    public class SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems : ServiceBaseEx<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult>
    {
        /// <summary>
        /// Request table size handed to the base service together with the job.
        /// </summary>
        private const int MaxRequestTableSize = 5;

        public SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems(IServiceJobEx<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> serviceJob, IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}
