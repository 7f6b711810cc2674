/*
 * Ties the geared motor order-number job to the generic service base, passing normal task priority
 * and a request table limit of 50; all behaviour comes from the base class and the injected job.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_FindGearedMotorByOrderNumber
{
    public class SS_FindGearedMotorByOrderNumber : ServiceBaseEx<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult>
    {
        private const int MaxRequestTableSize = 50; // service requests table (memory!).

        public SS_FindGearedMotorByOrderNumber(IServiceJobEx<FindGearedMotorByOrderNumberInput, FindGearedMotorByOrderNumberResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}
