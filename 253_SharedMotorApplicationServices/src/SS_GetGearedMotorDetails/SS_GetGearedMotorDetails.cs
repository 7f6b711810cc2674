using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDataForOrderList;

namespace Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails
{
    /// <summary>
    /// Represents the SiemensShared-Service of geared motor details.
    /// </summary>
    public class SS_GetGearedMotorDetails : ServiceBaseEx<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>
    {
        /// <summary>
        /// Max count of task items in queue, which could be executed at the same time.
        /// </summary>
        private const int MaxRequestTableSize = 5;

        /// <inheritdoc />
        public SS_GetGearedMotorDetails(IServiceJobEx<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> serviceJob, IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
        { }
    }
}
