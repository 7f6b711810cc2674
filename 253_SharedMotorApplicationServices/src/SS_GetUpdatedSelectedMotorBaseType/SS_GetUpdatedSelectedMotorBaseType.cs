/*
 * Hosts the base-type update job as a service: requests are scheduled at normal task priority, and
 * the job supplied by the caller does the work.
 */
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.ApplicationServices.Commons;

namespace Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType
{
    public class SS_GetUpdatedSelectedMotorBaseType : ServiceBaseEx<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult>
    {
        /// <summary>
        /// Handed to the base class as its request table size.
        /// </summary>
        private const int MaxRequestTableSize = 5;

        public SS_GetUpdatedSelectedMotorBaseType(IServiceJobEx<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> serviceJob,
            IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}
