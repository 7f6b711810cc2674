using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;


namespace Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter
{
    /// <summary>
    /// Represents the SiemensShared-Service "GetGearboxSeriesFilter".
    /// </summary>
    public class SS_GetGearboxSeriesFilter : ServiceBaseEx<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult>
    {
        /// <summary>
        /// Max count of task items in queue, which could be executed at the same time.
        /// </summary>
        private const int MaxRequestTableSize = 5;

        /// <inheritdoc />
        public SS_GetGearboxSeriesFilter(IServiceJobEx<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
        {
        }
    }
}
