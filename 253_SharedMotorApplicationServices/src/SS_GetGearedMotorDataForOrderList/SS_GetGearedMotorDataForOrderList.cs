using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_GetGearedMotorDataForOrderList
{
    /// <summary>
    /// Represents the SiemensShared-Service "GetGearedMotorDataForOrderList".
    /// </summary>
    public class SS_GetGearedMotorDataForOrderList : ServiceBaseEx<GetGearedMotorDataForOrderListInput, GetGearedMotorDataForOrderListResult>
    {
        /// <summary>
        /// Max count of task items in queue, which could be executed at the same time.
        /// </summary>
        private const int MaxRequestTableSize = 50;

        /// <inheritdoc />
        public SS_GetGearedMotorDataForOrderList(IServiceJobEx<GetGearedMotorDataForOrderListInput, GetGearedMotorDataForOrderListResult> serviceJob, IServiceInfrastructure serviceInfrastructure) :
        base(serviceJob, serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
        {
        }
    }
}
