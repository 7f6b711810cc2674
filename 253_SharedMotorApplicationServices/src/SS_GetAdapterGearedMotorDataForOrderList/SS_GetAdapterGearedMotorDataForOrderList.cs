/*
 * Exposes the order-list job as a scheduled service. The base class receives the job, the
 * infrastructure, a very low task priority and a request table size of 50.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDataForOrderList
{
    public class SS_GetAdapterGearedMotorDataForOrderList : ServiceBaseEx<GetAdapterGearedMotorDataForOrderListInput, GetAdapterGearedMotorDataForOrderListResult>
    {
        /// <summary>
        /// Passed to the base as its request table size.
        /// </summary>
        private const int MaxRequestTableSize = 50;

        public SS_GetAdapterGearedMotorDataForOrderList(IServiceJobEx<GetAdapterGearedMotorDataForOrderListInput,
            GetAdapterGearedMotorDataForOrderListResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
        {
        }
    }
}
