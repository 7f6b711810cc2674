/*
 * Service front for the force-factor job. It hands the injected job and infrastructure to
 * ServiceBaseEx with low task priority and a request table size of 5, and all the computing
 * happens in the job.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear
{
    public class SS_GetForceFactorForSimpleSelectionLinear : ServiceBaseEx<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult>
    {
        private const int MaxRequestTableSize = 5;

        public SS_GetForceFactorForSimpleSelectionLinear(IServiceJobEx<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult> serviceJob,
            IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
        }
    }
}
