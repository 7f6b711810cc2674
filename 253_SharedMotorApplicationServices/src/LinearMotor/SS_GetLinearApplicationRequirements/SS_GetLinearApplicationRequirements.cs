/*
 * Service front for the application-requirements job. It hands the job and infrastructure to
 * ServiceBaseEx with low task priority and a request table size of 5, and all the work happens in
 * the job.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements
{
    #region public types

    public class SS_GetLinearApplicationRequirements : ServiceBaseEx<GetLinearApplicationRequirementsInput, GetLinearApplicationRequirementsResult>
    {
        private const int MaxRequestTableSize = 5;

        public SS_GetLinearApplicationRequirements(
            IServiceJobEx<GetLinearApplicationRequirementsInput, GetLinearApplicationRequirementsResult> serviceJob,
            IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
        }
    }

    #endregion public types
}
